/*
 * Sets a new wall's style and endpoints; a dropped wall spans 160 units horizontally centred on
 * the drop point, and its thickness after base.Drop is multiplied by four.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
	[Initializer(typeof(FloorPlanWall))]
	public class FloorPlanWallInitializer : Initializer<FloorPlanWall>
	{
		public override void InitProperties(FloorPlanWall element)
		{
			element.StyleName = "Normal";
		}

		public override void InitPosition(FloorPlanWall element, Vector2D startPoint, Vector2D endPoint)
		{
			element.StartPoint = startPoint;
			element.EndPoint = endPoint;
		}

		public override void Drop(FloorPlanWall element, Vector2D point)
		{
			base.Drop(element, point);
			InitPosition(element, point - new Vector2D(80, 0), point + new Vector2D(80, 0));
			element.Thickness *= 4.0;
		}
	}
}
