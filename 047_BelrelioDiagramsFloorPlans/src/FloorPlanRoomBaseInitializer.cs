/*
 * Enlarges a dropped room beyond the base defaults: after base.Drop, the wall thickness is
 * multiplied by 4 and the size by 2.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FloorPlans
{
	[Initializer(typeof(FloorPlanRoomBase))]
	public class FloorPlanRoomBaseInitializer : Initializer<FloorPlanRoomBase>
	{
		public override void Drop(FloorPlanRoomBase element, Vector2D point)
		{
			base.Drop(element, point);
			element.ActualThickness *= 4;
			element.Size = element.Size*2;
		}
	}
}
