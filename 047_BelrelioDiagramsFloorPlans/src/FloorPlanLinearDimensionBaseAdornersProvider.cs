/*
 * Adds two drag handles to linear dimensions, beyond the inherited ones. One handle sits at the
 * right end of the callout and writes RightEndCalloutPoint. The other sits at the label, is drawn
 * as a two-headed arrow and writes TextPosition.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanLinearDimensionBase))]
    public class FloorPlanLinearDimensionBaseAdornersProvider : AdornersProvider<FloorPlanLinearDimensionBase>
    {
        public override void GetAdorners(FloorPlanLinearDimensionBase element, System.Collections.Generic.IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // This handle depends on the measured points and on the callout size and width.
            adorners.AddAdornerPoint(element, GetCalloutSizeControlPoint, SetCalloutSizeControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutWidth");
            // The label handle depends on the same properties plus TextDisplacement, so moving the
            // label refreshes it.
            adorners.AddAdornerPoint(element, GetTextDisplacementControlPoint, SetTextDisplacementControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutWidth,TextDisplacement", PointAdornerStyle.TwoHeadArrow);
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
