/*
 * After the base drop, sets the size difference equal to the callout size and the callout width to
 * half the measured length.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Initializer(typeof(FloorPlanLinearUnevenAlignedDimension))]
    public class FloorPlanUnevenAlignedDimensionInitializer : Initializer<FloorPlanLinearUnevenAlignedDimension>
    {
        public override void Drop(FloorPlanLinearUnevenAlignedDimension element, Vector2D point)
        {
            base.Drop(element, point);
            element.CalloutSizeDifference = element.CalloutSize * 1;
            // E.g. endpoints 160 apart give a callout width of 80.
            element.CalloutWidth = (element.StartPoint - element.EndPoint).Length * 0.5;
        }
    }
}
