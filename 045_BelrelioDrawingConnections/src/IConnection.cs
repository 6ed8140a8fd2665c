/*
 * A connectable drawing element that has a start port and an end port, which together mark the
 * ends of a connection.
 */
using Belrelio.Drawing.Connections;

namespace Belrelio.Drawing.Connections
{
    public interface IConnection : IConnectable,
                                   IDrawingElement
    {
        ConnectionPort StartPort { get; }
        ConnectionPort EndPort { get; }
    }    
}
