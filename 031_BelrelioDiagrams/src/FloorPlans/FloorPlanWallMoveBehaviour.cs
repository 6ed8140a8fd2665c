/*
 * Chooses the box used for snapping while a wall moves. With neither end connected it uses the
 * usual box. With one end connected it uses a zero-size box at the free end. With both ends
 * connected it returns null.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans
{
    [MoveBehaviour(typeof(FloorPlanWall))]
    public class FloorPlanWallMoveBehaviour : DefaultMoveBehaviour<FloorPlanWall>
    {
        public override Rectangle2D? GetSnapBoundingBox()
        {
            Connector startConnector = ConnectionHelper.GetConnector(Element.StartPort);
            Connector entdConnector = ConnectionHelper.GetConnector(Element.EndPort);
            if (startConnector == null && entdConnector == null)
                return base.GetSnapBoundingBox();
            if (startConnector == null)
                return new Rectangle2D(Element.StartPoint, Vector2D.Empty);
            if (entdConnector == null)
                return new Rectangle2D(Element.EndPoint, Vector2D.Empty);
            return null;
        }
    }

}
