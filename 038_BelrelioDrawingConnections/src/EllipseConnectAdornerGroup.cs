/*
 * Builds the connection handles for an ellipse: while active, it makes one connect adorner every
 * 45 degrees around the stored ellipse port.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    public class EllipseConnectAdornerGroup : GeneratedAdorner
    {
        public EllipseConnectAdornerGroup(IContainer container, IDrawingElement element, string triggers, EllipsePort ellipsePort)
            : base(container, element, triggers)
        {
            EllipsePort = ellipsePort;
        }

        private EllipsePort EllipsePort { get; set; }

        public override IList<Adorner> Generate()
        {
            if (IsActive)
            {
                List<Adorner> adorners = new List<Adorner>();
                // Angles 0, 45, …, 315 give eight adorners; stopping before 360 avoids a duplicate
                // of angle 0.
                for (int angle = 0; angle < 360; angle += 45)
                {
                    adorners.Add(new ConnectAdorner(Container, Element, EllipsePort, new EllipsePortParameter(GeometryUtilities.ConvertToRadians(angle))));
                }
                return adorners;
            }
            // An inactive group returns null, not an empty list, so callers must check for null.
            return null;
        }
    }
}
