/*
 * Gives an ArrowShapeShortArc one handle that moves AbsoluteArrowCap. The point is converted
 * between internal and external coordinates.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeShortArc))]
    public class ArrowShapeShortArcAdornersProvider : AdornersProvider<ArrowShapeShortArc>
    {
        public override void GetAdorners(ArrowShapeShortArc element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetCapControlPoint, SetCapControlPoint, "Location,Size,Rotation,ArrowCap");
        }

        public Vector2D GetCapControlPoint(ArrowShapeShortArc element)
        {
            return element.ToExternalCoords(element.AbsoluteArrowCap);
        }
        public void SetCapControlPoint(ArrowShapeShortArc element, Vector2D value)
        {
            // The internal point is stored as is; Size is not applied, because the cap is an
            // absolute position.
            element.AbsoluteArrowCap = element.ToInternalCoords(value);
        }
    }
}
