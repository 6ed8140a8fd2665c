/*
 * Adds one draggable point to a cone that sets its vertical radius. The point sits on the vertical
 * centre line, 2·AbsoluteRadiusY above the bottom edge in internal coordinates.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(Cone))]
    public class ConeAdornersProvider : AdornersProvider<Cone>
    {
        public override void GetAdorners(Cone element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotation,RadiusY");
        }

        public Vector2D GetControlPoint(Cone element)
        {
            return element.ToExternalCoords(new Vector2D(element.Size.X / 2, element.Size.Y - element.AbsoluteRadiusY * 2));
        }

        public void SetControlPoint(Cone element, Vector2D value)
        {
            var internalPoint = element.ToInternalCoords(value);
            // This is the inverse of GetControlPoint, and the drag's X is ignored. For height 100
            // and an internal Y of 60, the radius becomes 20.
            element.AbsoluteRadiusY = (element.Size.Y - internalPoint.Y) / 2;
        }
    }
}
