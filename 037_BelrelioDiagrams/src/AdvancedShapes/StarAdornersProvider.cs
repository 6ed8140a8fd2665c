/*
 * Adds one handle to a star that sets RelativeInnerRadius. The handle is placed on the ellipse
 * inscribed in the shape's size at a fixed angle. Dragging it sets the radius as the handle's
 * distance from the centre relative to that ellipse.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(Star))]
    public class StarAdornersProvider : AdornersProvider<Star>
    {
        public override void GetAdorners(Star element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, "Location,Size,Rotation,StartAngle,Sides");
        }

        public Vector2D GetRadiusControlPoint(Star element)
        {
            // Offsets the start angle by −π/2 plus one and a half sector widths. For 5 sides and
            // StartAngle 0 this is −90° + 108° = 18°.
            double a = GeometryUtilities.ConvertToRadians(element.StartAngle) - Math.PI / 2 + 3 / 2.0 * (2 * Math.PI / element.Sides);

            var v = element.Size / 2 + new Vector2D(element.Size.X * Math.Cos(a), element.Size.Y * Math.Sin(a)) / 2 * element.RelativeInnerRadius;

            return element.ToExternalCoords(v);
        }

        public void SetRadiusControlPoint(Star element, Vector2D value)
        {
            var v = element.ToInternalCoords(value) - element.Size / 2;
            // Scaling each component by the other axis's size yields the ellipse parameter angle,
            // so the Size.X·cos, Size.Y·sin form below lands on the ray through the dragged point.
            double angle = Math.Atan2(v.Y * element.Size.X, v.X * element.Size.Y);

            var shift = new Vector2D(element.Size.X * Math.Cos(angle), element.Size.Y * Math.Sin(angle)) / 2;

            // The ratio of the drag distance to the ellipse radius in that direction, capped at 1
            // so the inner radius never exceeds the outer.
            element.RelativeInnerRadius = Math.Min(1, v.Length / shift.Length);
        }
    }
}
