/*
 * Recomputes the point lists of connections from their port positions without searching for
 * routes. Stepped routes are rebuilt from alternating custom route points, or else shifted to
 * follow the ports. Straight routes run through the custom points, and curved routes get fresh
 * control points. GetPoint supplies each port's location, and RayLineCross supplies the first and
 * last corners of a stepped path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
  [Serializable]
  public class LightConnectionLayoutEngine
  {
    public void LayoutConnections(List<ISupportConnectionLayout> connections)
    {
      foreach (ISupportConnectionLayout conn in connections)
      {
        LayoutConnection(conn);
      }
    }

    static void LayoutConnection(ISupportConnectionLayout connection)
    {
      Vector2D o = GetPoint(connection.StartPort);
      Vector2D t = GetPoint(connection.EndPort);
      IList<Vector2D> pts = connection.Points;
      switch (connection.RouteType)
      {
        case ConnectionRouteType.Stepped:
        case ConnectionRouteType.RoundedStepped:
          List<Vector2D> path = BuildCustomPath(connection);
          if (path != null)
          {
            connection.SetPoints(path);
          }
          else
          {
            // This fallback keeps the existing shape: the endpoints snap to the ports and the
            // inner points move by the average of both endpoint shifts. For example, a start moved
            // by (10, 0) and an end moved by (0, 20) shift the inner points by (5, 10). Fewer than
            // two points become a direct line.
            var pts2 = new List<Vector2D>();
            pts2.AddRange(pts);
            if (pts2.Count < 2)
            {
              pts2 = new List<Vector2D> { o, t };
            }
            else
            {
              Vector2D ap = pts2[0];
              Vector2D ep = pts2[pts2.Count - 1];
              var at = AffineTransform.CreateTranslateTransform((o - ap + t - ep) / 2);
              pts2[0] = o;
              for (int i = 1; i < pts2.Count - 1; i++)
              {
                pts2[i] = at.Apply(pts2[i]);
              }
              pts2[pts2.Count - 1] = t;
            }
            connection.SetPoints(pts2);
          }
          break;
        case ConnectionRouteType.Straight:
          {
            var pts2 = new List<Vector2D>();
            pts2.Add(o);
            pts2.AddRange(connection.GetCustomRoute().Select(p => p.Point));
            pts2.Add(t);
            connection.SetPoints(pts2);
            break;
          }
        case ConnectionRouteType.Curved:
          {
            var pts2 = new List<Vector2D>();
            pts2.Add(o);
            pts2.AddRange(connection.GetCustomRoute().Select(p => p.Point));

            // With no custom points and a four-point curve, the old end tangent angles are kept
            // and the control points are set at half the port distance. For example, ports 200
            // apart get control points 100 from each end.
            if (pts2.Count == 1 && pts.Count == 4)
            {
              double length = (t - o).Length / 2;
              double angle1 = (pts[1] - pts[0]).Angle;
              double angle2 = (pts[2] - pts[3]).Angle;
              pts2.Add(o + Vector2D.FromPolar(length, angle1));
              pts2.Add(t + Vector2D.FromPolar(length, angle2));
            }

            pts2.Add(t);
            connection.SetPoints(pts2);
            break;
          }
      }
    }

    /// <summary>
    /// A point port gives its own location. Other ports use the centre of their owner's bounding
    /// box, or Vector2D.Empty when they have no owner.
    /// </summary>
    static Vector2D GetPoint(ConnectionPort port)
    {
      var pp = port as PointPort;
      if (pp != null)
        return pp.Point;
      if (port.Owner == null)
        return Vector2D.Empty;
      return port.Owner.GetBoundingBox().Center;
    }

    /// <summary>
    /// Builds an orthogonal path: the start port, the foot on the second custom point's line, one
    /// corner per consecutive pair of inner points, the foot on the next-to-last point's line, then
    /// the end port. The outer custom points are not used directly. An undefined or repeated
    /// orientation returns null, so the caller falls back.
    /// </summary>
    static List<Vector2D> BuildCustomPath(ISupportConnectionLayout connection)
    {
      if (connection.CustomRoutePointsCount <= 2)
        return null;

      var path = new List<Vector2D>();
      ICustomRoutePoint[] points = connection.GetCustomRoute().ToArray();
      int count = points.Length;

      Vector2D? p1 = RayLineCross(connection.StartPort, points[1]);
      Vector2D? p2 = RayLineCross(connection.EndPort, points[count - 2]);

      if (!p1.HasValue || !p2.HasValue)
        return null;

      if (count == 2)
        return null;

      path.Add(GetPoint(connection.StartPort));
      path.Add(p1.Value);
      for (int i = 1; i < count - 2; i++)
      {
        ICustomRoutePoint currentPoint = points[i];
        ICustomRoutePoint nextPoint = points[i + 1];

        if (currentPoint.Orientation == CustomRoutePointOrientation.Undefined || nextPoint.Orientation == CustomRoutePointOrientation.Undefined || currentPoint.Orientation == nextPoint.Orientation)
          return null;

        // A horizontal point followed by a vertical one turns at the next X on the current Y; for
        // example, (10, 5) then (40, 30) gives a corner at (40, 5).
        path.Add(currentPoint.Orientation == CustomRoutePointOrientation.Horizontal ? new Vector2D(nextPoint.Point.X, currentPoint.Point.Y) : new Vector2D(currentPoint.Point.X, nextPoint.Point.Y));
      }
      path.Add(p2.Value);
      path.Add(GetPoint(connection.EndPort));

      return path;
    }

    /// <summary>
    /// Projects the port onto the route point's line. A horizontal point yields (port X, point Y),
    /// so the leg from the port is vertical; an undefined orientation gives null.
    /// </summary>
    static Vector2D? RayLineCross(ConnectionPort port, ICustomRoutePoint routePoint)
    {
      Vector2D portpt = GetPoint(port);

      CustomRoutePointOrientation orient = routePoint.Orientation;
      Vector2D from = portpt;
      Vector2D to = routePoint.Point;

      Vector2D result = Vector2D.Empty;
      switch (orient)
      {
        case CustomRoutePointOrientation.Horizontal:
          result = new Vector2D(from.X, to.Y);
          break;
        case CustomRoutePointOrientation.Vertical:
          result = new Vector2D(to.X, from.Y);
          break;
        case CustomRoutePointOrientation.Undefined:
          return null;
      }
      return result;
    }
  }
}
