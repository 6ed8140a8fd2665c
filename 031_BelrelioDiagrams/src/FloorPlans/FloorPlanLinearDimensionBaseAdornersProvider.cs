/*
 * Gives linear dimensions two handles on top of the base set. One moves the right end of the
 * callout, and the other moves the label. Both setters assign straight to element properties, so
 * the element itself derives the callout size, width or text displacement from the dragged point.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanLinearDimensionBase))]
    public class FloorPlanLinearDimensionBaseAdornersProvider : AdornersProvider<FloorPlanLinearDimensionBase>
    {
        public override void GetAdorners(FloorPlanLinearDimensionBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The callout handle reads and writes RightEndCalloutPoint.
            this.AddAdornerPoint(adorners, element, GetCalloutSizeControlPoint, SetCalloutSizeControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutWidth");
            // The text handle's name list is the callout list plus TextDisplacement. The triangle
            // style makes this handle look different from the callout handle.
            this.AddAdornerPoint(adorners, element, GetTextDisplacementControlPoint, SetTextDisplacementControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutWidth,TextDisplacement", PointAdornerStyle.Triangle);
        }

        
        public Vector2D GetCalloutSizeControlPoint(FloorPlanLinearDimensionBase element)
        {
            return element.RightEndCalloutPoint;
        }
        public void SetCalloutSizeControlPoint(FloorPlanLinearDimensionBase element, Vector2D value)
        {
            element.RightEndCalloutPoint = value;
        }
        

        public Vector2D GetTextDisplacementControlPoint(FloorPlanLinearDimensionBase element)
        {
            return element.TextPosition;
        }


        public void SetTextDisplacementControlPoint(FloorPlanLinearDimensionBase element, Vector2D value)
        {
            element.TextPosition = value;
        }
    }
}
