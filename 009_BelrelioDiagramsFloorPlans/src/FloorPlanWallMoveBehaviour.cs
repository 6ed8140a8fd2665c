/*
 * Chooses a moved wall's snapping box from its port connections: with neither end connected the
 * default box is used, with one end free a zero-size box at that free end, and with both connected
 * null.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
	[MoveBehaviour(typeof(FloorPlanWall))]
	public class FloorPlanWallMoveBehaviour : DefaultMoveBehaviour<FloorPlanWall>
	{
		public override Rectangle2D? GetSnapBoundingBox()
		{
			var startConnector = Belrelio.Drawing.Connections.ConnectionHelper.GetConnector(Element.StartPort);
			var endConnector = Belrelio.Drawing.Connections.ConnectionHelper.GetConnector(Element.EndPort);
			if (startConnector == null && endConnector == null)
				return base.GetSnapBoundingBox();
			if (startConnector == null)
				return new Rectangle2D(Element.StartPoint, Vector2D.Empty);
			if (endConnector == null)
				return new Rectangle2D(Element.EndPoint, Vector2D.Empty);
			return null;
		}
	}
}
