/*
 * Draws an open, unfilled arc as a single path that starts at startPoint and takes one clockwise
 * arc segment to endPoint, both shifted by Location. The segment's Size is half of the shape's
 * Size, and isLargerArc chooses between the two possible arcs. IgnoreFill is always true.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.Arc")]
    public class Arc : ArcBase
    {
        protected override DrawingGeometry CreateGeometryCore(double startAngle, double endAngle, Vector2D startPoint, Vector2D endPoint, bool isLargerArc)
        {
            var result = new DrawingPathGeometry
            {
                IsClosed = false,
                IsFilled = false,
                StartPoint = startPoint + Location
            };
            result.Segments.Add(new DrawingArcSegment
            {
                Size = Size / 2,
                IsLargeArc = isLargerArc,
                SweepDirection = DrawingSweepDirection.Clockwise,
                RotationAngle = 0,
                EndPoint = endPoint + Location
            });

            return result;
        }

        protected internal override bool IgnoreFill
        {
            get { return true; }
        }
    }
}
