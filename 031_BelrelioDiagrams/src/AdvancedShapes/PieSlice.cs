using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    /// <summary>
    /// Represents a VisualElement drawn like a piece of a pie
    /// </summary>
    [StoredClass("Diagrams.PieSlice")]
    public class PieSlice : ArcBase
    {
        /// <summary>
        /// Draws the content of the slice within the specified drawing context.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        /// <param name="startAngle">The start angle of the slice.</param>
        /// <param name="endAngle">The end angle of the slice.</param>
        /// <param name="startPoint">The start point of the slice.</param>
        /// <param name="endPoint">The end point of the slice.</param>
        /// <param name="isLargerArc">Indicates whether the arc of the slice is larger.</param>
        protected override void DrawContent(IDrawingContext context, double startAngle, 
            double endAngle, Vector2D startPoint, Vector2D endPoint, bool isLargerArc)
        {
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
                        Size = Size / 2d,
                        IsLargeArc = isLargerArc,
                        SweepDirection = DrawingSweepDirection.Clockwise,
                        RotationAngle = 0,
                        EndPoint = endPoint
                    },
                    new DrawingLineSegment(Size / 2d),
                    new DrawingLineSegment(startPoint)
                }
            });

            this.DrawGeometry(context, geometryGroup);
        }
    }
}
