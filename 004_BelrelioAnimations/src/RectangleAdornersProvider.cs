/*
 * Adds a sub-style point adorner that sets a rectangle's CornerRadius, shown on the edge at
 * Location.Y plus Size.Y and offset from Location.X by the current radius.
 */
using System;
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(Rectangle))]
    public class RectangleAdornersProvider : AdornersProvider<Rectangle>
    {
        public override void GetAdorners(Rectangle element, IList<Adorner> adorners)
        {
            // Вызываем базовую реализацию.
            base.GetAdorners(element, adorners);

            // Добавляем точку изменения параметра CornerRadius.
            adorners.Add(new DelegatePointAdorner(
                Container,
                element,
                () => GetCornerRadiusPoint(element),
                p => SetCornerRadiusPoint(element, p),
                true,
                PointAdornerStyle.SubPoint));
        }

        private Vector2D GetCornerRadiusPoint(Rectangle element)
        {
            return element.PointToWorld(element.Location + new Vector2D(element.CornerRadius, element.Size.Y));
        }
        private void SetCornerRadiusPoint(Rectangle element, Vector2D point)
        {
            var boundsPoint = element.PointToElement(point);
            // Only the horizontal distance from Location counts, and Math.Abs keeps the radius
            // non-negative when the point is dragged to the left of Location; no upper limit is
            // applied.
            element.CornerRadius = Math.Abs((boundsPoint - element.Location).X);
        }
    }
}
