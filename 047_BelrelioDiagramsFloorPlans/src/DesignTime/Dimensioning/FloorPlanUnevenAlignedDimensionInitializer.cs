/*
 * After the base drop, sets the uneven callout geometry from values the element already holds.
 */
using Belrelio.Diagrams.FloorPlans.Dimensioning;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans.DesignTime.Dimensioning
{
    [Initializer(typeof(FloorPlanLinearUnevenAlignedDimension))]
    public class FloorPlanUnevenAlignedDimensionInitializer
        : Initializer<FloorPlanLinearUnevenAlignedDimension>
    {
        public override void Drop( FloorPlanLinearUnevenAlignedDimension element, Vector2D point )
        {
            base.Drop( element, point );
            // Multiplying by 1.0 leaves CalloutSize unchanged, so both callouts start equal.
            element.CalloutSizeDifference =  element.CalloutSize*1.0;
            // Half the segment length, e.g. points 160 apart give a width of 80.
            element.CalloutWidth = ( element.StartPoint - element.EndPoint ).Length*0.5;
        }
    }
}
