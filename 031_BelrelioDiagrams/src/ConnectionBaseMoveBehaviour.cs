/*
 * Chooses what a ConnectionBase snaps with while it is moved. If both ends are free, it uses the
 * base box. If exactly one end is free, it uses a zero-size rectangle at that end. If both ends
 * are attached to connectors, there is no snap box.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    [MoveBehaviour(typeof(ConnectionBase))]
    public class ConnectionBaseMoveBehaviour : DefaultMoveBehaviour<ConnectionBase>
    {
        public override Rectangle2D? GetSnapBoundingBox()
        {
            var startConnector = Element.StartPort.GetConnector();
            var endConnector = Element.EndPort.GetConnector();

            if (startConnector == null && endConnector == null)
                return base.GetSnapBoundingBox();
            if (startConnector == null)
                return new Rectangle2D(Element.StartPoint, Vector2D.Empty);
            if (endConnector == null)
                return new Rectangle2D(Element.EndPoint, Vector2D.Empty);
            // Both ends are attached, so no snap box is returned.
            return null;
        }
    }
}
