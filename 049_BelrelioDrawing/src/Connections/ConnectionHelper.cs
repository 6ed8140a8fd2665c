/*
 * Creates, finds and removes Connector objects that join a master port to a slave port. Connect
 * stores each connector in the Connectors lists of both ports' owners, and Disconnect removes it
 * from the lists of connector.Master and connector.Slave. The lookup methods search only the list
 * of the given port's owner. The DisconnectAll variants and DisconnectFromMaster copy the matching
 * connectors before removing them, because Disconnect changes the list being walked. RedirectLinks
 * moves an element's connections to another element by matching port Ids.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections;

public static class ConnectionHelper
{
    /// <summary>
    /// Connects the two ports without giving an explicit parameter for either point.
    /// </summary>
    public static Connector Connect(this ConnectionPort master, ConnectionPort slave)
    {
        return Connect(new ConnectionPoint(master), new ConnectionPoint(slave));
    }

    public static Connector Connect(ConnectionPoint masterPoint, ConnectionPoint slavePoint)
    {
        ConnectionPort masterPort = masterPoint.Port;
        ConnectionPort slavePort = slavePoint.Port;
        // Only the master point's parameter is stored on the connector; the slave point's
        // parameter is not used here.
        Connector connector = new Connector(masterPort, slavePort, masterPoint.Parameter);

        masterPort.Owner.Connectors.Add(connector);
        slavePort.Owner.Connectors.Add(connector);

        connector.IsConnected = true;
        // UpdateSlave runs only after the connector is registered with both owners and marked
        // connected.
        connector.UpdateSlave();

        return connector;
    }

    /// <summary>
    /// The connector's ports and parameter stay readable after it is disconnected, and
    /// RedirectLinks relies on this.
    /// </summary>
    public static void Disconnect(this Connector connector)
    {
        connector.Master.Connectors.Remove(connector);
        connector.Slave.Connectors.Remove(connector);
        connector.IsConnected = false;
    }

    /// <summary>
    /// Finds a connector joining the two ports in either direction, searching only the first port's
    /// owner; returns null if there is none.
    /// </summary>
    public static Connector GetConnector(ConnectionPort connectionPort1, ConnectionPort connectionPort2)
    {
        IEnumerable<Connector> connectors = connectionPort1.Owner.Connectors;

        foreach (Connector connector in connectors)
        {
            if ((connector.MasterPort == connectionPort1 && connector.SlavePort == connectionPort2)
            || (connector.MasterPort == connectionPort2 && connector.SlavePort == connectionPort1))
            {
                return connector;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first connector that uses the port on either side, or null; GetConnectorList
    /// returns all of them.
    /// </summary>
    public static Connector GetConnector(this ConnectionPort connectionPort)
    {
        IEnumerable<Connector> connectors = connectionPort.Owner.Connectors;

        foreach (Connector connector in connectors)
        {
            if (connector.MasterPort == connectionPort || connector.SlavePort == connectionPort)
            {
                return connector;
            }
        }

        return null;
    }

    public static List<Connector> GetConnectorList(this ConnectionPort connectionPort)
    {
        List<Connector> list = new List<Connector>();
        IEnumerable<Connector> connectors = connectionPort.Owner.Connectors;

        foreach (Connector connector in connectors)
        {
            if (connector.MasterPort == connectionPort || connector.SlavePort == connectionPort)
            {
                list.Add(connector);
            }
        }

        return list;
    }

    public static void DisconnectAll(ConnectionPort port)
    {
        // ToList copies the matches first, since Disconnect removes from this same Connectors
        // list.
        foreach (Connector c in port.Owner.Connectors.Where(connector => connector.MasterPort == port || connector.SlavePort == port).ToList())
        {
            Disconnect(c);
        }
    }

    public static void DisconnectAll(IConnectable connectable)
    {
        foreach (Connector c in new List<Connector>(connectable.Connectors))
        {
            Disconnect(c);
        }
    }

    /// <summary>
    /// Removes only connectors in which the port is the slave; those where it acts as master are
    /// kept.
    /// </summary>
    public static void DisconnectFromMaster(ConnectionPort port)
    {
        foreach (Connector c in port.Owner.Connectors.Where(connector => connector.SlavePort == port).ToList())
        {
            Disconnect(c);
        }
    }

    /// <summary>
    /// A Dual port can take either role, so two Dual ports can always connect, while
    /// Master-to-Master and Slave-to-Slave cannot.
    /// </summary>
    public static bool CanConnect(ConnectionPort master, ConnectionPort slave)
    {
        return (master.PortType == ConnectionPortType.Master || master.PortType == ConnectionPortType.Dual)
               && (slave.PortType == ConnectionPortType.Slave || slave.PortType == ConnectionPortType.Dual);
    }

    public static void RedirectLinks(IConnectable source, IConnectable target)
    {
        // All connectors are copied and disconnected first and then rebuilt one by one, so the
        // loop never walks a list it is changing.
        List<Connector> connectors = new List<Connector>(source.Connectors);
        foreach (Connector connector in connectors)
        {
            Disconnect(connector);
        }

        foreach (Connector connector in connectors)
        {
            ConnectionPoint masterPoint = new ConnectionPoint(connector.MasterPort, connector.MasterPortParameter);
            ConnectionPoint slavePoint = new ConnectionPoint(connector.SlavePort, connector.MasterPortParameter);

            // Only the side that belonged to source is moved to target's port with the same Id;
            // the other end stays on its original port.
            if (connector.Master == source)
            {
                masterPoint = ReplacePoint(target, masterPoint);
            }
            else
            {
                slavePoint = ReplacePoint(target, slavePoint);
            }

            // If target has no port with the matching Id, ReplacePoint returns null and that
            // connection is dropped.
            if (masterPoint != null && slavePoint != null)
            {
                Connect(masterPoint, slavePoint);
            }
        }
    }

    private static ConnectionPoint ReplacePoint(IConnectable target, ConnectionPoint point)
    {
        ConnectionPort port = target.GetPort(point.Port.Id);
        if (port != null)
        {
            return new ConnectionPoint(port, point.Parameter);
        }

        return null;
    }
}
