/*
 * Adds one control point for a trapezium's EffectiveDisplacement, which slides along the edge at
 * element.Y with X equal to element.X plus the displacement times the width.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(Trapezium))]
    public class TrapeziumAdornersProvider : AdornersProvider<Trapezium>
    {
        public override void GetAdorners(Trapezium element, IList<Adorner> adorners)
        {
            // Вызываем базовую реализацию.
            base.GetAdorners(element, adorners);

            // Добавляем точку изменения параметра EffectiveDisplacement
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation");
        }

        public Vector2D GetControlPoint(Trapezium element)
        {
            Vector2D pmm = new Vector2D(
                    element.X + element.Size.X * element.EffectiveDisplacement,
                    element.Y) ;
            return element.ToExternalPoint(pmm);
        }
        public void SetControlPoint(Trapezium element, Vector2D value)
        {
            // A near-zero width would divide by zero, so the drag is ignored; otherwise width 50
            // and a point 20 right of element.X give 0.4, with no clamping.
            if (element.Size.X < 1e-9) return;
            Vector2D pmm = element.ToInternalPoint(value);
            element.EffectiveDisplacement = (pmm.X - element.X) / element.Size.X;
        }
    }
}
