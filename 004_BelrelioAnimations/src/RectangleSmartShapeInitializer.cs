/*
 * Positions new RectangleSmartShape elements: a drag sets the bounds from its two points in either
 * order and centers the pivot, while a drop places the element at the point.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [Initializer(typeof(RectangleSmartShape))]
    public class RectangleSmartShapeInitializer : Initializer<RectangleSmartShape>
    {
        public override void InitProperties(RectangleSmartShape element)
        {
        }

        public override void InitPosition(RectangleSmartShape element, Vector2D startPoint, Vector2D endPoint)
        {
            // Устанавливаем позицию объекта.
            var rect = new Rectangle2D(startPoint, endPoint - startPoint).GetPositiveRectangle();
            element.Location = rect.Location;
            element.Size = rect.Size;

            // Устанавливаем центр трансформации объекта.
            element.Pivot = rect.Location + rect.Size / 2.0;
        }

        public override void Drop(RectangleSmartShape element, Vector2D point)
        {
            element.Location = point;
            // Size is multiplied, so the dropped size depends on the size the element already has:
            // 8 by 6 becomes 20 by 15.
            element.Size *= 2.5;
        }
    }
}
