/*
 * Adds a main-style point adorner at the smart shape's far corner, Location plus Size, and
 * dragging that point resizes the shape while Location stays its anchor.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(RectangleSmartShape))]
    public class RectangleSmartShapeAdornersProvider : AdornersProvider<RectangleSmartShape>
    {
        public override void GetAdorners(RectangleSmartShape element, IList<Adorner> adorners)
        {
            // Вызываем базовую реализацию.
            base.GetAdorners(element, adorners);

            // Добавляем точку изменения параметра Size.
            adorners.Add(new DelegatePointAdorner(
                Container,
                element,
                () => GetSizePoint(element),
                p => SetSizePoint(element, p),
                true,
                PointAdornerStyle.MainPoint));
        }

        private Vector2D GetSizePoint(RectangleSmartShape element)
        {
            return element.PointToWorld(element.Location + element.Size);
        }
        /// <summary>
        /// The rectangle from Location to the dragged point is made positive, so crossing the
        /// anchor swaps sides: Location 30 and point 18 give Location 18 and size 12 on that axis.
        /// </summary>
        private void SetSizePoint(RectangleSmartShape element, Vector2D point)
        {
            var boundsPoint = element.PointToElement(point);

            var rect = new Rectangle2D(element.Location, boundsPoint - element.Location).GetPositiveRectangle();
            element.Location = rect.Location;
            element.Size = rect.Size;
        }
    }
}
