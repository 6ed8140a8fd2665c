using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    /// <summary>
    /// Represents a VisualElement that draws an arc.
    /// </summary>
    [StoredClass("Diagrams.Arc")]
    public class Arc : ArcBase
    {
        /// <summary>
        /// Draws the content of the control using the specified drawing context.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        /// <param name="startAngle">The start angle of the arc.</param>
        /// <param name="endAngle">The end angle of the arc.</param>
        /// <param name="startPoint">The start point of the arc.</param>
        /// <param name="endPoint">The end point of the arc.</param>
        /// <param name="isLargerArc">A value indicating whether the arc is a large arc.</param>
        protected override void DrawContent(IDrawingContext context, double startAngle, double endAngle, Vector2D startPoint, Vector2D endPoint, bool isLargerArc)
        {
            DrawingGeometryGroup geometryGroup = new(DrawingFillRule.EvenOdd);
            geometryGroup.Add(new DrawingPathGeometry()
            {
                IsClosed = false,
                IsFilled = false,
                StartPoint = startPoint,
                Segments =
                {
                    new DrawingArcSegment()
                    {
                        // The radii are half the element size, so the arc follows the ellipse
                        // inscribed in the element bounds.
                        Size = Size / 2d,
                        IsLargeArc = isLargerArc,
                        SweepDirection = DrawingSweepDirection.Clockwise,
                        RotationAngle = 0,
                        EndPoint = endPoint
                    }
                }
            });
            
            // A null fill draws only the stroke, because an open arc has no interior.
            context.DrawGeometry(geometryGroup, null, this.GetPen());
        }
    }
}
