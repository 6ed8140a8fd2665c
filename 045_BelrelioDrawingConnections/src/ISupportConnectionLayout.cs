/*
 * A connection whose route a layout routine can compute. The routine reads the endpoints, route
 * type and custom route points, writes the result through SetPoints with loop points optional and
 * null by default, and can clear the custom route.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    public interface ISupportConnectionLayout : IConnection
    {
        Vector2D StartPoint { get; }
        Vector2D EndPoint { get; }
        void SetPoints(IList<Vector2D> points, IList<Vector2D> loopPoints = null);
        IList<Vector2D> Points { get; }
        IList<Vector2D> LoopPoints { get; }
        ConnectionRouteType RouteType { get; }
        int CustomRoutePointsCount { get; }
        IEnumerable<ICustomRoutePoint> GetCustomRoute();
        bool ShowLoops { get; }
        void ResetCustomRoute();
    }
}
