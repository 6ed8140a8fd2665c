/*
 * Pairs one connection with the route the engine computes for it. The engine fills in the ports,
 * path, loop points and ignore flags, while the route type and custom route points are read
 * straight from the connection. UpdatePoints writes back only when the path or loop points differ,
 * so an unchanged connection is not touched.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
  public partial class ConnectionLayoutEngine
  {
    public class ConnectionItem
    {
      readonly ISupportConnectionLayout connection;

      public ConnectionRouteType RouteType => connection.RouteType;
      public int CustomRoutePointsCount => connection.CustomRoutePointsCount;
      public IEnumerable<ICustomRoutePoint> GetCustomRoute() => connection.GetCustomRoute();
      public List<Vector2D> Path { get; set; }
      public List<Vector2D> LoopPoints { get; set; }
      public bool[] Ignore { get; set; }
      public ConnectionPortWrapper StartPort { get; set; }
      public ConnectionPortWrapper EndPort { get; set; }

      public ConnectionItem(ISupportConnectionLayout connection)
      {
        this.connection = connection;
      }

      public void UpdatePoints()
      {
          bool isChanged =
            !ConnectionLayoutEngine.IsEq(connection.Points, Path) ||
            !ConnectionLayoutEngine.IsEq(connection.LoopPoints, LoopPoints);
        if (isChanged)
          connection.SetPoints(Path, LoopPoints);
      }
    }
  }
}
