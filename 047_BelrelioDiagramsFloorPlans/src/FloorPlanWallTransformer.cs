/*
 * Registers the wall's transformer, which takes all of its behaviour from the line-element
 * transformer.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Transformer(typeof(FloorPlanWall))]
    public class FloorPlanWallTransformer : LineElementTransformer<FloorPlanWall>
    {
    }
}
