/*
 * Builds the connect handles for an active connectable element: one for each point port and eight
 * around each ellipse port. Slave ports get none.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections {
    public class ConnectAdornerGroup : GeneratedAdorner {
        private const int EllipseAdornerAmount = 8;
        public ConnectAdornerGroup(IContainer container, IDrawingElement element, string triggers)
            : base(container, element, triggers) {
        }

        /// <summary>
        /// Returns null rather than an empty list while the group is inactive.
        /// </summary>
        public override IList<Adorner> Generate() {
            if(IsActive) {
                IList<Adorner> adorners = new List<Adorner>();
                CreateConnectAdorners(adorners, Element as IConnectable, Container);
                return adorners;
            }
            return null;
        }

        /// <summary>
        /// Ports that are neither PointPort nor EllipsePort get no handle.
        /// </summary>
        private void CreateConnectAdorners(IList<Adorner> adorners, IConnectable element, IContainer container) {
            foreach(ConnectionPort port in element.GetKnownPorts()) {
                if(port.PortType == ConnectionPortType.Slave)
                    continue;
                if(port is PointPort)
                    adorners.Add(new ConnectAdorner(container, element, port));
                if(port is EllipsePort) {
                    EllipsePort ellipsePort = port as EllipsePort;
                    for(int i = 0; i < EllipseAdornerAmount; i++) {
                        // Steps of 45 degrees: i from 0 to 7 gives 0, 45, … 315, so the eight
                        // handles are spaced evenly in parameter angle around the ellipse.
                        double angle = GeometryUtilities.ConvertToRadians(i * 45.0);
                        adorners.Add(new ConnectAdorner(Container, Element, ellipsePort, new EllipsePortParameter(angle)));
                    }
                }
            }
        }
    }
}
