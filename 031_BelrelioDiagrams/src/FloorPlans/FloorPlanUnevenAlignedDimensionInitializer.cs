/*
 * Sets up a dropped uneven aligned dimension after base.Drop has run.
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
            // The difference starts equal to CalloutSize.
            element.CalloutSizeDifference = element.CalloutSize * 1;
            // Example: ends 160 apart give a CalloutWidth of 80.
            element.CalloutWidth = (element.StartPoint - element.EndPoint).Length * 0.5;
        }
    }
}
