/*
 * Adds one control point for a star's InnerRadius, placed on the inner ellipse one and a half side
 * steps past the start angle, and sets InnerRadius from how far along the outer radius the dragged
 * point lies.
 */
using System;
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(Star))]
    public class StarAdornersProvider : AdornersProvider<Star>
    {
        public override void GetAdorners(Star element, IList<Adorner> adorners)
        {
            // Вызываем базовую реализацию.
            base.GetAdorners(element, adorners);

            // Добавляем точку изменения параметра InnerRadius.
            this.AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, "Location,Size,Rotation,StartAngle,Sides");
        }

        public Vector2D GetRadiusControlPoint(Star element)
        {
            // StartAngle 0 with 4 sides gives -90 + 1.5 * 90 = 45 degrees; the offset from center
            // is the size-scaled direction times InnerRadius.
            double radians = GeometryUtilities.ConvertToRadians(element.StartAngle) - Math.PI / 2.0 + 1.5 * (2 * Math.PI / element.Sides);
            var pmm = element.Size / 2.0 +
                      new Vector2D(
                          element.Size.X * Math.Cos(radians),
                          element.Size.Y * Math.Sin(radians)) / 2.0 * element.InnerRadius +
                      element.Location;
            return element.ToExternalPoint(pmm);
        }
        public void SetRadiusControlPoint(Star element, Vector2D value)
        {
            Vector2D pmm = element.ToInternalPoint(value);
            Vector2D vector = pmm - element.Size / 2.0 - element.Location;
            // Finds the pointer's direction on the unstretched ellipse, then the full outer radius
            // in that direction; InnerRadius is the ratio of the two lengths, clamped to 0.01..1.
            double radians = Math.Atan2(vector.Y * element.Size.X, vector.X * element.Size.Y);
            Vector2D vector2 = new Vector2D(
                          element.Size.X * Math.Cos(radians),
                          element.Size.Y * Math.Sin(radians)) / 2.0;
            element.InnerRadius = (vector.Length / vector2.Length).Clamp(0.01, 1.0);
        }
    }
}
