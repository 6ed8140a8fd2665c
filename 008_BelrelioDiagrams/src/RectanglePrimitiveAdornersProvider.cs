/*
 * Adds a corner-radius handle to a RectanglePrimitive, registered with Location, size, rotation
 * and corner radius. The handle sits at internal x = AbsoluteCornerRadius and y = Size.Y and is
 * mapped out with ToExternalCoords. A drag maps the point back with ToInternalCoords and keeps
 * only its x.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(RectanglePrimitive))]
    public class RectanglePrimitiveAdornersProvider : AdornersProvider<RectanglePrimitive>
    {
        public override void GetAdorners(RectanglePrimitive element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, this.GetRadiusControlPoint, this.SetRadiusControlPoint,
                "Location," + RectangleBase.SizePropertyName + "," +
                RectangleBase.RotationPropertyName + ","
                + RectanglePrimitive.CornerRadiusPropertyName);
        }

        public Vector2D GetRadiusControlPoint(RectanglePrimitive element)
        {
            return element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
        }

        public void SetRadiusControlPoint(RectanglePrimitive element, Vector2D value)
        {
            // Example: a drag that maps to internal (12, 30) sets AbsoluteCornerRadius to 12,
            // whatever the y.
            element.AbsoluteCornerRadius = element.ToInternalCoords(value).X;
        }
    }
}
