/*
 * Adds one draggable point to a rectangle primitive for its AbsoluteCornerRadius. The point sits
 * on the bottom edge at internal (AbsoluteCornerRadius, Size.Y), so a radius of 8 and a height of
 * 40 put it at (8, 40).
 */
using Belrelio;
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(RectanglePrimitive))]
    public class RectanglePrimitiveAdornersProvider : AdornersProvider<RectanglePrimitive>
    {
        public override void GetAdorners(RectanglePrimitive element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, this.GetRadiusControlPoint, this.SetRadiusControlPoint, "Location,Size,Rotation,CornerRadius");
        }

        public Vector2D GetRadiusControlPoint(RectanglePrimitive element)
        {
            return element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
        }

        public void SetRadiusControlPoint(RectanglePrimitive element, Vector2D value)
        {
            // The drag's Y is ignored. The radius becomes the internal X as given, with no
            // clamping.
            element.AbsoluteCornerRadius = element.ToInternalCoords(value).X;
        }
    }
}
