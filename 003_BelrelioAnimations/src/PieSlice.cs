/*
 * Closes ArcBase's outer arc into a wedge: from the arc's start it sweeps clockwise to the end
 * point, lines to the box centre and back to the start, all shifted by Location.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.PieSlice")]
    public class PieSlice : ArcBase
    {
        protected override DrawingGeometry CreateGeometryCore(double startAngle, double endAngle, Vector2D startPoint, Vector2D endPoint, bool isLargerArc)
        {
            
            return new DrawingPathGeometry
                {
                IsClosed = true,
                IsFilled = true,
                StartPoint = startPoint + Location,
                Segments =
                {
                    new DrawingArcSegment {Size=Size/2, IsLargeArc=isLargerArc,SweepDirection=DrawingSweepDirection.Clockwise,RotationAngle = 0, EndPoint = endPoint+Location },
                    new DrawingLineSegment(Size / 2 + Location),
                    new DrawingLineSegment(startPoint + Location)
                }
            };
        }
    }
}
