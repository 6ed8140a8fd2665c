/*
 * Positions a newly created line from two points. Property setup and dropping at a single point
 * leave the line unchanged.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [Initializer(typeof(Line))]
    public class LineInitializer : Initializer<Line>
    {
        public override void InitProperties(Line element)
        {
        }

        public override void InitPosition(Line element, Vector2D startPoint, Vector2D endPoint)
        {
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
            // The pivot is placed at the midpoint, so (0,0) to (10,4) gives a pivot of (5,2).
            element.Pivot = (startPoint + endPoint) / 2;
        }

        public override void Drop(Line element, Vector2D point)
        {
        }
    }
}
