/*
 * Adds one draggable point, on top of the base adorners, for a U-type arrow shape's cap. The
 * getter maps the stored AbsoluteArrowCap into external coordinates to place the handle. The
 * setter maps a dragged position back into the shape's internal coordinates.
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

            this.AddAdornerPoint<ArrowShapeUType>(adorners, element, GetCapControlPoint, SetCapControlPoint, "Location,Size,Rotation,ArrowCap");
        }

        public Vector2D GetCapControlPoint(ArrowShapeUType element)
        {
            return element.ToExternalCoords(element.AbsoluteArrowCap);
        }

        public void SetCapControlPoint(ArrowShapeUType element, Vector2D value)
        {
            element.AbsoluteArrowCap = element.ToInternalCoords(value);
        }
    }
}
