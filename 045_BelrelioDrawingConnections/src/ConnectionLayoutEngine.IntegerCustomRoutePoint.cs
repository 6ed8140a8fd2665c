/*
 * Copies a custom route point and rounds its coordinates to whole numbers on every assignment;
 * Math.Round's default mode sends halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
 */
using Belrelio.Drawing.Core;
using System;

namespace Belrelio.Drawing.Connections
{
  public partial class ConnectionLayoutEngine
  {
    public class IntegerCustomRoutePoint : ICustomRoutePoint
    {
      Vector2D point;
      public Vector2D Point
      {
        get => point;
        set => point = new Vector2D(Math.Round(value.X), Math.Round(value.Y));
      }

      public CustomRoutePointOrientation Orientation { get; set; }

      public IntegerCustomRoutePoint(ICustomRoutePoint routePoint)
      {
        Point = routePoint.Point;
        Orientation = routePoint.Orientation;
      }
    }
  }
}
