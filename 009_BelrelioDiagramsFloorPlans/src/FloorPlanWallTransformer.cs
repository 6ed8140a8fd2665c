/*
 * Registers line-element transforming for walls, adding no behaviour of its own.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
	[Transformer(typeof(FloorPlanWall))]
	public class FloorPlanWallTransformer : LineElementTransformer<FloorPlanWall>
	{
	}
}
