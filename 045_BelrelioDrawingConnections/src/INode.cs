/*
 * A connectable drawing element that also exposes a port for the figure itself.
 */
using Belrelio.Drawing.Connections;

namespace Belrelio.Drawing.Connections
{
    public interface INode : IConnectable,
                             IDrawingElement
    {
        ConnectionPort FigurePort { get; }
    }
}
