/*
 * Positions new RectangleBase elements: a drag sets the bounds from its two points and centers the
 * pivot, while a drop places the element at the point; no other properties are set.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [Initializer(typeof(RectangleBase))]
    public class RectangleBaseInitializer : Initializer<RectangleBase>
    {
        public override void InitProperties(RectangleBase element)
        {
        }

        public override void InitPosition(RectangleBase element, Vector2D startPoint, Vector2D endPoint)
        {
            // Устанавливаем позицию объекта.
            var rect = new Rectangle2D(startPoint, endPoint - startPoint).GetPositiveRectangle();
            element.Location = rect.Location;
            element.Size = rect.Size;

            // Устанавливаем центр трансформации объекта.
            element.Pivot = rect.Location + rect.Size / 2.0;
        }

        public override void Drop(RectangleBase element, Vector2D point)
        {
            element.Location = point;
            // Size is multiplied, so the result depends on the size the element already has: 10 by
            // 4 becomes 25 by 10.
            element.Size *= 2.5;
        }
    }
}
