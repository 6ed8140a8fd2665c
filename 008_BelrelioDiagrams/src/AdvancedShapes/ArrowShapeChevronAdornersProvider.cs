/*
 * Gives an ArrowShapeChevron one handle on the top edge that sets the chevron depth.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeChevron))]
    public class ArrowShapeChevronAdornersProvider : AdornersProvider<ArrowShapeChevron>
    {
        public override void GetAdorners(ArrowShapeChevron element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,ChevronSize");
        }

        public Vector2D GetControlPoint(ArrowShapeChevron element)
        {
            // The handle sits at width times RelativeChevronSize, with Y fixed at 0.
            return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeChevronSize, 0));
        }
        public void SetControlPoint(ArrowShapeChevron element, Vector2D value)
        {
            // This stores an absolute length, not a proportion, taken from the dragged X alone.
            // Any vertical movement is discarded.
            element.AbsoluteChevronSize = element.ToInternalCoords(value).X;
        }
    }
}
