/*
 * Forwards route-editing adorner work for a connection to one of three adorners, chosen by the
 * connection's current route type. The constructor builds all three for the same container and
 * connection. Child picks among them on every read, so a change of RouteType takes effect without
 * rebuilding this adorner.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

/// <summary>
/// Этот класс служит для корректировки линка
/// </summary>
public class ConnectionRouteAdorner : DecoratorAdorner
{
    public ConnectionRouteAdorner(IContainer container, Connection connection) : base(container)
    {
        this.connection = connection;
        curvedRouteAdorner = new(Container, connection);
        straightRouteAdorner = new(Container, connection);
        steppedRouteAdorner = new(Container, connection);
    }

    protected override Adorner Child
    {
        get
        {
            // Stepped and RoundedStepped share the stepped adorner, and any other route type
            // throws InvalidOperationException.
            return connection.RouteType switch
            {
                Drawing.Connections.ConnectionRouteType.Curved => curvedRouteAdorner,
                Drawing.Connections.ConnectionRouteType.Straight => straightRouteAdorner,
                Drawing.Connections.ConnectionRouteType.Stepped or Drawing.Connections.ConnectionRouteType.RoundedStepped => steppedRouteAdorner,
                _ => throw new InvalidOperationException(),
            };
        }
    }

    Connection connection;
    CurvedRouteAdorner curvedRouteAdorner;
    StraightRouteAdorner straightRouteAdorner;
    SteppedRouteAdorner steppedRouteAdorner;
}
