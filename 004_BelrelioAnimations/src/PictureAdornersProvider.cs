/*
 * Adds a main-style point adorner at the picture's far corner, Location plus Size, so dragging it
 * resizes the picture with Location as the anchor.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(Picture))]
    public class PictureAdornersProvider : AdornersProvider<Picture>
    {
        public override void GetAdorners(Picture element, IList<Adorner> adorners)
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

        private Vector2D GetSizePoint(Picture element)
        {
            return element.PointToWorld(element.Location + element.Size);
        }
        /// <summary>
        /// The rectangle from Location to the dragged point is normalized to a positive size, so
        /// dragging past the anchor flips it: Location 10 and point 4 give Location 4, size 6.
        /// </summary>
        private void SetSizePoint(Picture element, Vector2D point)
        {
            var boundsPoint = element.PointToElement(point);

            var rect = new Rectangle2D(element.Location, boundsPoint - element.Location).GetPositiveRectangle();
            element.Location = rect.Location;
            element.Size = rect.Size;
        }
    }
}
