/*
 * Elements that expose ports, look them up by id, and hold the connector list that
 * ConnectionHelper edits.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    public interface IConnectable : IDrawingElement
    {
        IEnumerable<ConnectionPort> GetKnownPorts();
        ConnectionPort GetPort(string portId);
        IList<Connector> Connectors { get; }
    }
}
