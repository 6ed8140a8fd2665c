/*
 * Gives an ArrowShapeUType one handle that moves AbsoluteArrowCap. The point is converted between
 * internal and external coordinates.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeUType))]
    public class ArrowShapeUTypeAdornersProvider : AdornersProvider<ArrowShapeUType>
    {
        public override void GetAdorners(ArrowShapeUType element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetCapControlPoint, SetCapControlPoint, "Location,Size,Rotation,ArrowCap");
        }

        public Vector2D GetCapControlPoint(ArrowShapeUType element)
        {
            return element.ToExternalCoords(element.AbsoluteArrowCap);
        }
        public void SetCapControlPoint(ArrowShapeUType element, Vector2D value)
        {
            // The internal point is stored unchanged; this setter applies no bounds.
            element.AbsoluteArrowCap = element.ToInternalCoords(value);
        }
    }
}
