/*
 * Adds a main-style point adorner at the element's far corner, Location plus Size, and dragging it
 * resizes the RectangleBase element around Location as the fixed anchor.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(RectangleBase))]
    public class RectangleBaseAdornersProvider : AdornersProvider<RectangleBase>
    {
        public override void GetAdorners(RectangleBase element, IList<Adorner> adorners)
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

        private Vector2D GetSizePoint(RectangleBase element)
        {
            return element.PointToWorld(element.Location + element.Size);
        }
        /// <summary>
        /// Normalizing to a positive size means a drag past Location moves the anchor instead:
        /// Location 20 and dragged point 12 give Location 12 and size 8 on that axis.
        /// </summary>
        private void SetSizePoint(RectangleBase element, Vector2D point)
        {
            var boundsPoint = element.PointToElement(point);

            var rect = new Rectangle2D(element.Location, boundsPoint - element.Location).GetPositiveRectangle();
            element.Location = rect.Location;
            element.Size = rect.Size;
        }
    }
}
