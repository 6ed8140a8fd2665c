/*
 * Adds one control point for a ring's InnerRadius, placed on the vertical center line, whose
 * distance from the edge at Location.Y shrinks as InnerRadius grows toward 1.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(Ring))]
    public class RingAdornersProvider : AdornersProvider<Ring>
    {
        public override void GetAdorners(Ring element, IList<Adorner> adorners)
        {
            // Вызываем базовую реализацию.
            base.GetAdorners(element, adorners);

            // Добавляем точку изменения параметра InnerRadius.
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation");
        }

        public Vector2D GetControlPoint(Ring element)
        {
            var pmm = new Vector2D(element.Size.X / 2.0,
                                   element.Size.Y / 2.0 * (1.0 - element.InnerRadius)) + element.Location;
            return element.ToExternalPoint(pmm);
        }
        public void SetControlPoint(Ring element, Vector2D value)
        {
            if (element.Height > 0)
            {
                var yExternal = element.ToInternalPoint(value).Y - element.Y;
                // Inverse of the getter: a point 10 into a height of 100 gives (100 - 20) / 100 =
                // 0.8; the result is clamped to 0.01..1, and a height of zero or below skips the
                // update.
                double h = (element.Height - (yExternal * 2)) / element.Height;
                element.InnerRadius = h.Clamp(0.01, 1.0);
            }
        }
    }
}
