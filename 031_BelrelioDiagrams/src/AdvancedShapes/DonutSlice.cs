using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Linq;

namespace Belrelio.Diagrams.AdvancedShapes
{
    /// <summary>
    /// Represents a VisualElement that is drawn like a slice of a donut chart based on its Width property.
    /// </summary>
    [StoredClass("Diagrams.DonutSlice")]
    public class DonutSlice : ArcBase
    {
        #region Fields

        public static readonly AutomatedPropertyKey WidthPropertyKey = new();
        #endregion

        #region Automated Properties

        /// <summary>
        /// Gets or sets the width of the shape.
        /// </summary>
        [AutomatedProperty(DefaultValue = 20d, IsNotNull = true)]
        [UpdatesVisuals]
        public double Width
        {
            get => (double)GetValue(WidthPropertyKey);
            set => SetValue(WidthPropertyKey, value);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets or sets the absolute width of the donut slice.
        /// </summary>
        public double AbsoluteWidth
        {
            // Clamped to stay below half the shorter side, so the inner radii stay positive. For
            // example, Size (100, 60) caps the value at 29.9.
            get => MathUtilities.Clamp(Width, 0.1, Math.Min(Size.Y / 2d, Size.X / 2d) - 0.1);
            set => Width = MathUtilities.Clamp(value, 0.1, Math.Min(Size.Y / 2d, Size.X / 2d) - 0.1);
        }

        /// <summary>
        /// Draws the content of a donut slice visual element.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        /// <param name="startAngle">The start angle of the slice.</param>
        /// <param name="endAngle">The end angle of the slice.</param>
        /// <param name="startPoint">The start point of the slice.</param>
        /// <param name="endPoint">The end point of the slice.</param>
        /// <param name="isLargerArc">Specifies whether the slice is a larger arc.</param>
        protected override void DrawContent(IDrawingContext context, double startAngle,
            double endAngle, Vector2D startPoint, Vector2D endPoint, bool isLargerArc)
        {
            // The inner ellipse radii are the outer radii shrunk by the ring width on both axes.
            Vector2D inner = Size / 2d - new Vector2D(AbsoluteWidth, AbsoluteWidth);

            Vector2D innerStart = Size / 2d + (new Vector2D(Math.Cos(GeometryUtilities.ConvertToRadians(startAngle)),
             Math.Sin(GeometryUtilities.ConvertToRadians(startAngle))).MultiplyComponents(inner));

            Vector2D innerEnd = Size / 2d + (new Vector2D(Math.Cos(GeometryUtilities.ConvertToRadians(endAngle)),
                Math.Sin(GeometryUtilities.ConvertToRadians(endAngle))).MultiplyComponents(inner));

            DrawingGeometryGroup geometryGroup = new(DrawingFillRule.EvenOdd);
            geometryGroup.Add(new DrawingPathGeometry()
            {
                IsClosed = true,
                IsFilled = true,
                StartPoint = startPoint,
                Segments =
                {
                    new DrawingArcSegment()
                    {
                        // The outer arc runs clockwise and the inner one counterclockwise, so the
                        // path goes around the ring slice without crossing itself.
                        Size = Size / 2d,
                        IsLargeArc = isLargerArc,
                        SweepDirection = DrawingSweepDirection.Clockwise,
                        RotationAngle = 0,
                        EndPoint = endPoint
                    },
                    new DrawingLineSegment(innerEnd),
                    new DrawingArcSegment()
                    {
                        Size = inner,
                        IsLargeArc = isLargerArc,
                        SweepDirection = DrawingSweepDirection.Counterclockwise,
                        RotationAngle = 0,
                        EndPoint = innerStart
                    },
                    new DrawingLineSegment(startPoint)
                }
            });
            this.DrawGeometry(context, geometryGroup);
        }
        #endregion
    }
}
