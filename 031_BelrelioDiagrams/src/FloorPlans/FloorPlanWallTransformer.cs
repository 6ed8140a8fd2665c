/*
 * Gives walls the generic line-element transformer unchanged.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Transformer(typeof(FloorPlanWall))]
    public class FloorPlanWallTransformer : LineElementTransformer<FloorPlanWall>
    {


    }

}
