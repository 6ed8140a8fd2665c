/*
 * Creates, finds and removes Connector links between ConnectionPorts, and keeps each endpoint
 * owner's Connectors list in step with the connector's IsConnected flag. Connect registers a new
 * connector with both port owners and then updates the slave, while Disconnect undoes the
 * registration. The lookup methods scan only the Connectors list of the given port's owner.
 * DisconnectAll, DisconnectFromMaster and RedirectLinks copy the connectors first because
 * Disconnect edits the lists they come from. RedirectLinks then rebuilds each removed link on a
 * replacement element by matching port ids.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    public static class ConnectionHelper
    {
        public static Connector Connect(ConnectionPort master,
                                        ConnectionPort slave)
        {
            // Wraps both ports in points with a null parameter, so the new connector's master
            // parameter is null.
            return Connect(new ConnectionPoint(master, null),
                           new ConnectionPoint(slave, null));
        }
        public static Connector Connect(ConnectionPoint masterPoint,
                                        ConnectionPoint slavePoint)
        {
            ConnectionPort masterPort = masterPoint.Port;
            ConnectionPort slavePort = slavePoint.Port;

            // Only the master point's parameter goes to the connector; the slave point's parameter
            // is not used here.
            Connector connector = new Connector(masterPort,
                                                slavePort,
                                                masterPoint.Parameter);
            masterPort.Owner.Connectors.Add(connector);
            slavePort.Owner.Connectors.Add(connector);
            // The flag is set and UpdateSlave is called only after both owners hold the same
            // connector instance.
            connector.IsConnected = true;
            connector.UpdateSlave();

            return connector;
        }
        public static void Disconnect(Connector connector)
        {
            // Removes by reference from the Master and Slave lists. The connector object is kept
            // and only marked as disconnected, so callers can still read its ports.
            connector.Master.Connectors.Remove(connector);
            connector.Slave.Connectors.Remove(connector);

            connector.IsConnected = false;
        }

        public static Connector GetConnector(ConnectionPort connectionPort1,
                                             ConnectionPort connectionPort2)
        {
            // Searches only the first port's owner and matches in either direction, so (a, b) and
            // (b, a) find the same connector. The first match in list order wins, and the result
            // is null when nothing matches.
            foreach (var connector in connectionPort1.Owner.Connectors)
            {
                if ((connector.MasterPort == connectionPort1 &&
                     connector.SlavePort == connectionPort2) ||
                    (connector.MasterPort == connectionPort2 &&
                     connector.SlavePort == connectionPort1))
                {
                    return connector;
                }
            }
            return null;
        }

        public static Connector GetConnector(ConnectionPort connectionPort)
        {
            // Returns the first connector in list order that touches the port at either end, or
            // null; GetConnectorList returns all of them when a port has several.
            foreach (var connector in connectionPort.Owner.Connectors)
            {
                if (connector.MasterPort == connectionPort ||
                    connector.SlavePort == connectionPort)
                {
                    return connector;
                }
            }
            return null;
        }

        public static List<Connector> GetConnectorList(ConnectionPort connectionPort)
        {
            List<Connector> connectors = new List<Connector>();
            // Always returns a new list, which is empty rather than null when nothing matches.
            foreach (var connector in connectionPort.Owner.Connectors)
            {
                if (connector.MasterPort == connectionPort ||
                    connector.SlavePort == connectionPort)
                {
                    connectors.Add(connector);
                }
            }
            return connectors;
        }

        public static void DisconnectAll(ConnectionPort port)
        {
            var connectors = port.Owner.Connectors.Where(connector => connector.MasterPort == port ||
                                                        connector.SlavePort == port);
            // ToList materialises the lazy Where before Disconnect removes items from owner lists,
            // because those lists would otherwise change while the query enumerates them.
            var connectorsCopy = connectors.ToList();

            foreach (var connector in connectorsCopy)
            {
                Disconnect(connector);
            }
        }

        public static void DisconnectFromMaster(ConnectionPort port)
        {
            // Removes only connectors where this port is the slave end; connectors where it is the
            // master stay connected.
            var connectors = port.Owner.Connectors.Where(connector => connector.SlavePort == port);
            var connectorsCopy = connectors.ToList();

            foreach (var connector in connectorsCopy)
            {
                Disconnect(connector);
            }
        }

        public static bool CanConnect(ConnectionPort master, ConnectionPort slave)
        {
            // Dual fits either role. Aliases share values, so Input and Normal count as Master,
            // and Point and Inner count as Slave. For example, a Dual master with a Slave slave
            // gives true, and a Slave port offered as master gives false.
            return (master.PortType == ConnectionPortType.Master ||
                    master.PortType == ConnectionPortType.Dual) &&
                   (slave.PortType == ConnectionPortType.Slave ||
                    slave.PortType == ConnectionPortType.Dual);
        }

        public static void RedirectLinks(IConnectable source,
                                         IConnectable target)
        {
            // Copied first because Disconnect removes entries from the endpoint lists, including
            // source's own list.
            var connectors = new List<Connector>(source.Connectors);

            foreach (var connector in connectors)
            {
                Disconnect(connector);
            }

            foreach (var connector in connectors)
            {
                ConnectionPoint masterPoint = new ConnectionPoint(connector.MasterPort, connector.MasterPortParameter);
                ConnectionPoint slavePoint = new ConnectionPoint(connector.SlavePort, connector.MasterPortParameter);

                // Only the end owned by source moves to target; the other end keeps its original
                // port. For example, a master port with id A on source becomes target.GetPort(A),
                // linked to the old slave.
                if (connector.Master == source)
                {
                    masterPoint = ReplacePoint(target, masterPoint);
                }
                else
                {
                    slavePoint = ReplacePoint(target, slavePoint);
                }

                // When target has no port with the same id, the link stays removed and is not
                // recreated.
                if (masterPoint != null && slavePoint != null)
                {
                    Connect(masterPoint, slavePoint);
                }
            }
        }

        /// <summary>
        /// Looks up the port with the same Id on target and keeps the original parameter; returns
        /// null when target lacks that port.
        /// </summary>
        private static ConnectionPoint ReplacePoint(IConnectable target, ConnectionPoint point)
        {
            ConnectionPort port = target.GetPort(point.Port.Id);
            if (port != null)
            {
                return new ConnectionPoint(port, point.Parameter);
            }
            else
            {
                return null;
            }
        }
    }
}
