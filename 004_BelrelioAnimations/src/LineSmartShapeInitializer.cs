/*
 * Positions a new line smart shape from the two creation points. InitProperties and Drop both do
 * nothing.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [Initializer(typeof(LineSmartShape))]
    public class LineSmartShapeInitializer : Initializer<LineSmartShape>
    {
        public override void InitProperties(LineSmartShape element)
        {
        }

        public override void InitPosition(LineSmartShape element, Vector2D startPoint, Vector2D endPoint)
        {
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
            // The pivot is placed at the midpoint, so rotation turns the shape about its centre.
            // For example, (2,2) and (6,8) give a pivot of (4,5).
            element.Pivot = (startPoint + endPoint) / 2;
        }

        public override void Drop(LineSmartShape element, Vector2D point)
        {
        }
    }
}
