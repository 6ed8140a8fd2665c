/*
 * Adds two control points to octagons after the base adorners: one slides along the X edge through
 * Location to set DisplacementX, the other along the Y edge to set DisplacementY. Each
 * displacement is a fraction of the matching size, so getters multiply and setters divide.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(Octagon))]
    public class OctagonAdornersProvider : AdornersProvider<Octagon>
    {
        public override void GetAdorners(Octagon element, IList<Adorner> adorners)
        {
            // Вызываем базовую реализацию.
            base.GetAdorners(element, adorners);

            // Добавляем точку изменения параметра DisplacementX
            this.AddAdornerPoint(adorners, element, GetXControlPoint, SetXControlPoint, "Location,Size,Rotation");

            // Добавляем точку изменения параметра DisplacementY
            this.AddAdornerPoint(adorners, element, GetYControlPoint, SetYControlPoint, "Location,Size,Rotation");
        }

        public Vector2D GetXControlPoint(Octagon element)
        {
            Vector2D pmm = new Vector2D(
                    element.Size.X * element.DisplacementX,
                    0) + element.Location;
            return element.ToExternalPoint(pmm);
        }
        public void SetXControlPoint(Octagon element, Vector2D value)
        {
            // A near-zero width would make the division blow up, so the drag is ignored; otherwise
            // element.X 10, width 40 and internal X 20 give (20 - 10) / 40 = 0.25.
            if (element.Size.X < 1e-9) return;
            Vector2D pmm = element.ToInternalPoint(value);
            element.DisplacementX = (pmm.X - element.X) / element.Size.X;
        }

        public Vector2D GetYControlPoint(Octagon element)
        {
            Vector2D pmm = new Vector2D(
                    0,
                    element.Size.Y * element.DisplacementY) + element.Location;
            return element.ToExternalPoint(pmm);
        }
        public void SetYControlPoint(Octagon element, Vector2D value)
        {
            // Same guard and ratio on the vertical axis; the result is not clamped, so dragging
            // beyond the edges gives values outside 0..1.
            if (element.Size.Y < 1e-9) return;
            Vector2D pmm = element.ToInternalPoint(value);
            element.DisplacementY = (pmm.Y - element.Y) / element.Size.Y;
        }
    }
}
