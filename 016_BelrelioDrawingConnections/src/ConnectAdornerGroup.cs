/*
 * Builds the connect adorners for a connectable element while the group is active: one for each
 * point port and eight around each ellipse port, skipping ports of type Alert.
 */
namespace Belrelio.Drawing.Connections
{
    using System.Collections.Generic;

    public class ConnectAdornerGroup : CompositeAdorner
    {
        private const int EllipseAdornerAmount = 8;

        public ConnectAdornerGroup(IContainer container, IDrawingElement element, string triggers)
            : base(container, element, triggers)
        {
        }

        /// <inheritdoc/>
        protected override IList<Adorner> CreateChildrenCore()
        {
            // An inactive group returns null instead of an empty list.
            if (IsActive)
            {
                var children = new List<Adorner>();
                CreateConnectAdorners(children, Element as IConnectable, Container);
                return children;
            }
            else
                return null;
        }

        private void CreateConnectAdorners(IList<Adorner> adorners, IConnectable element, IContainer container)
        {
            foreach (ConnectionPort port in element.GetKnownPorts())
            {
                if (port.PortType != ConnectionPortType.Alert)
                {
                    // Ports that are neither point nor ellipse ports get no adorner here.
                    if(port is PointPort)
                        adorners.Add(new ConnectAdorner(container, element, port));

                    if (port is EllipsePort)
                    {
                        EllipsePort ellipsePort = port as EllipsePort;

                        // The parameters step by 45 degrees, converted to radians (0, 45, 90 and
                        // so on up to 315), so the eight adorners ring the ellipse evenly.
                        for (int i = 0; i < EllipseAdornerAmount; ++i)
                        {
                            var angle = GeometryUtilities.ConvertToRadians(45 * i);
                            adorners.Add(new ConnectAdorner(Container, Element, ellipsePort, new EllipsePortParameter(angle)));
                        }
                    }
                }
            }
        }
    }
}
