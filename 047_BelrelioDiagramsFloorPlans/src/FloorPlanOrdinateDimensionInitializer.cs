/*
 * Places a dropped ordinate dimension symmetrically around the drop point.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FloorPlans
{
	[Initializer(typeof(FloorPlanOrdinateDimension))]
	public class FloorPlanOrdinateDimensionInitializer : Initializer<FloorPlanOrdinateDimension>
	{
		public override void Drop(FloorPlanOrdinateDimension element, Vector2D point)
		{
			// The direction is read before base.Drop, so the placement keeps the orientation the
			// element had before the drop.
			var angle = (element.StartPoint - element.EndPoint).Angle;
			base.Drop(element, point);
			// Start and end are 80 units either side of the point, 160 apart. With angle 0 and
			// point (100,100), they are (180,100) and (20,100).
			element.StartPoint = point + Vector2D.FromPolar(80, angle);
			element.EndPoint = point - Vector2D.FromPolar(80, angle);
			element.CalloutSize = -40;
		}
	}
}
