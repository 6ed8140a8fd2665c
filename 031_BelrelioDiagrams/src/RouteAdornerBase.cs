/*
 * Base class for multi-point route adorners that keeps the edited connection available to
 * subclasses as Connection.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

public abstract class RouteAdornerBase : MultiPointAdorner
{
    public RouteAdornerBase(IContainer container, Connection connection) : base(container, connection)
    {
        Connection = connection;
    }
    public Connection Connection { get; }
}
