/*
 * Adds two handles to an NGonBase. One sits on the ellipse inscribed in the shape's size and
 * rotates it through StartAngle. The other sits on the vertical axis through the centre, and its
 * distance from the centre sets Sides between 3 and 24.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(NGonBase))]
    public class NGonBaseAdornersProvider : AdornersProvider<NGonBase>
    {
        public override void GetAdorners(NGonBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, "Location,Size,Rotation,StartAngle,Sides");
            AddAdornerPoint(adorners, element, GetSidesControlPoint, SetSidesControlPoint, "Location,Size,Rotation,StarAngle,Sides");
        }

        public override void GetConnectAdorners(NGonBase element, IList<Adorner> adorners)
        {
            AdornersFactoryExtensions.AddConnectAdornerGroupFromFactory(adorners, Container, element, "Sides");
        }

        public Vector2D GetRadiusControlPoint(NGonBase element)
        {
            // For Sides 4 and StartAngle 0 the angle is -π/2 + π/2 = 0, so the handle sits at
            // (Size.X, Size.Y / 2).
            double ang = GeometryUtilities.ConvertToRadians(element.StartAngle) - Math.PI / 2 + Math.PI * 2 / element.Sides;
            Vector2D point = element.Size / 2 + new Vector2D(element.Size.X * Math.Cos(ang), element.Size.Y * Math.Sin(ang)) / 2;
            return element.ToExternalCoords(point);
        }

        public void SetRadiusControlPoint(NGonBase element, Vector2D value)
        {
            Vector2D p = element.ToInternalCoords(value) - element.Size/2;
            // Scaling the atan2 arguments by the other dimension undoes the ellipse stretch, and
            // then the quarter turn and side step used by the getter are reversed.
            double ang = Math.Atan2(p.Y * element.Size.X, p.X * element.Size.Y) + Math.PI/2 - Math.PI*2/element.Sides;
            element.StartAngle = GeometryUtilities.ConvertToDegrees(ang);
        }

        public Vector2D GetSidesControlPoint(NGonBase element)
        {
            Vector2D point = element.Size / 2 + new Vector2D(0, element.Sides * element.Size.Y *0.9/48);
            return element.ToExternalCoords(point);
        }

        public void SetSidesControlPoint(NGonBase element, Vector2D value)
        {
            Vector2D p = element.ToInternalCoords(value) - element.Size / 2;
            // The result is truncated and clamped: with Size.Y 100, a handle 20 units from the
            // centre gives 20 * 48 / 100 / 0.9 ≈ 10.67, so Sides becomes 10.
            element.Sides = Math.Min(24, Math.Max(3, (int)(p.Y * 48 / element.Size.Y / 0.9)));
        }
    }

}
