/*
 * Adds two control points to n-gon shapes after the base adorners: one sets StartAngle from its
 * direction around the center, the other sets Sides from its vertical distance below the center.
 * Each getter builds the point in the element's internal frame and converts it outward, and each
 * setter converts back before computing.
 */
using System;
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(NGonBase))]
    public class NGonBaseAdornersProvider : AdornersProvider<NGonBase>
    {
        public override void GetAdorners(NGonBase element, IList<Adorner> adorners)
        {
            // Вызываем базовую реализацию.
            base.GetAdorners(element, adorners);

            // Добавляем точку изменения параметра StartAngle.
            this.AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, "Location,Size,Rotation,StartAngle,Sides");

            // Добавляем точку изменения параметра Sides.
            this.AddAdornerPoint(adorners, element, GetSidesControlPoint, SetSidesControlPoint, "Location,Size,Rotation,StarAngle,Sides");
        }

        public Vector2D GetRadiusControlPoint(NGonBase element)
        {
            // The point lies one side step past the start angle, less a quarter turn: StartAngle 0
            // with 4 sides gives 0 - 90 + 90 = 0 degrees, straight along +X.
            double radians = GeometryUtilities.ConvertToRadians(element.StartAngle) - Math.PI / 2.0 + 2 * Math.PI / element.Sides;
            var pmm = element.Size / 2.0 +
                      new Vector2D(
                          element.Size.X * Math.Cos(radians),
                          element.Size.Y * Math.Sin(radians)) / 2.0 +
                      element.Location;
            return element.ToExternalPoint(pmm);
        }
        public void SetRadiusControlPoint(NGonBase element, Vector2D value)
        {
            Vector2D pmm = element.ToInternalPoint(value);
            Vector2D vector = pmm - element.Size / 2.0 - element.Location;
            // Inverse of the getter: scaling each component by the other axis's size undoes the
            // elliptical stretch before Atan2, then the quarter turn and side step are taken back
            // out.
            double radians = Math.Atan2(vector.Y * element.Size.X, vector.X * element.Size.Y) + Math.PI / 2.0 - 2 * Math.PI / element.Sides;
            element.StartAngle = GeometryUtilities.ConvertToDegrees(radians);
        }

        public Vector2D GetSidesControlPoint(NGonBase element)
        {
            // The offset below center grows with Sides; 24 sides puts the point 24 * 0.9 / 48 =
            // 0.45 of the height from the center.
            var pmm = element.Size / 2.0 +
                          new Vector2D(
                              0,
                              element.Sides * element.Size.Y * 0.9 / 48d) +
                          element.Location;
            return element.ToExternalPoint(pmm);
        }
        public void SetSidesControlPoint(NGonBase element, Vector2D value)
        {
            Vector2D pmm = element.ToInternalPoint(value);
            Vector2D vector = pmm - element.Size / 2.0 - element.Location;
            // Inverse of the getter, truncated to an int and clamped to 3..24, so points above the
            // center give a negative count and settle at 3.
            element.Sides = Math.Min(24, Math.Max(3, (int)(vector.Y * 48 / element.Size.Y / 0.9)));
        }
    }
}
