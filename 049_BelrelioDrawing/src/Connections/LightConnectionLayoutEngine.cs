/*
 * Recomputes the point list of each connection from where its two ports now sit, using a different
 * rule for each route type. Each port's position is a PointPort's own point, otherwise the centre
 * of its owner's bounding box. Stepped routes first try an orthogonal path built from the
 * connection's custom route points. If that path can't be built, they keep the previous inner
 * points and shift them to follow the moved ends. Straight and curved routes rebuild their points
 * from the two port positions and any custom route points.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Двигает концы соединений (<see cref="ConnectionPort"/>) так, чтобы они соответствовали правилу построения соответствующих соединений.
    /// </summary>
    public class LightConnectionLayoutEngine
    {
        /// <summary>
        /// Задает позиции концов соединений (<see cref="ConnectionPort"/>) так, чтобы они соответствовали правилу построения соответствующих соединений.
        /// </summary>
        public void LayoutConnections(List<ISupportConnectionLayout> connections)
        {
            // Connections are laid out one at a time in list order, and none of them reads
            // another's result.
            foreach (var connection in connections)
                LayoutConnection(connection);
        }

        private static void LayoutConnection(ISupportConnectionLayout connection)
        {
            Vector2D spPoint = GetPoint(connection.StartPort);
            Vector2D epPoint = GetPoint(connection.EndPort);
            IList<Vector2D> points = connection.Points;
            switch (connection.RouteType)
            {
                case ConnectionRouteType.Stepped:
                case ConnectionRouteType.RoundedStepped:
                    // BuildCustomPath returns null when there are two or fewer custom route
                    // points, or when their orientations don't alternate; the previous points are
                    // then reused below.
                    var custom = BuildCustomPath(connection);
                    if (custom != null)
                    {
                        connection.SetPoints(custom);
                    }
                    else
                    {
                        var p = new List<Vector2D>();
                        p.AddRange(points);
                        // With fewer than two stored points there is no shape to keep, so the
                        // route becomes a plain segment between the two ports.
                        if (p.Count < 2)
                        {
                            p = new List<Vector2D> { spPoint, epPoint };
                        }
                        else
                        {
                            var start = p[0];
                            var end = p[p.Count - 1];
                            // Inner points are shifted by the average of the two end
                            // displacements. For example, if the start moved by (10,0) and the end
                            // by (0,20), every inner point moves by (5,10), and the ends are then
                            // pinned exactly to the ports.
                            var transform = AffineTransform.CreateTranslateTransform(((spPoint - start) + (epPoint - end)) / 2);
                            p[0] = spPoint;
                            for (int i = 1; i < p.Count - 1; i++)
                            {
                                p[i] = transform.Apply(p[i]);
                            }
                            p[p.Count - 1] = epPoint;
                        }
                        connection.SetPoints(p);
                    }
                    break;
                case ConnectionRouteType.Straight:
                    {
                        var p = new List<Vector2D>();
                        p.Add(spPoint);
                        p.AddRange(connection.GetCustomRoute().Select(p => p.Point));
                        p.Add(epPoint);
                        connection.SetPoints(p);
                    }
                    break;
                case ConnectionRouteType.Curved:
                    {
                        var p = new List<Vector2D>();
                        p.Add(spPoint);
                        p.AddRange(connection.GetCustomRoute().Select(p => p.Point));

                        // A count of 1 means there are no custom route points. With a stored
                        // four-point curve, two control points are rebuilt along the old start and
                        // end tangent angles, each at half the port-to-port distance. For ports at
                        // (0,0) and (100,0) that distance is 50.
                        if (p.Count == 1 && points.Count == 4)
                        {
                            var distance = (epPoint - spPoint).Length / 2;
                            var startAngle = (points[1] - points[0]).Angle;
                            var endAngle = (points[2] - points[3]).Angle;
                            p.Add(spPoint + Vector2D.FromPolar(distance, startAngle));
                            p.Add(epPoint + Vector2D.FromPolar(distance, endAngle));
                        }

                        p.Add(epPoint);
                        connection.SetPoints(p);
                    }
                    break;
            }
        }

        /// <summary>
        /// A port without an owner yields Vector2D.Empty, so its connection end collapses to that
        /// point.
        /// </summary>
        private static Vector2D GetPoint(ConnectionPort port)
        {
            if (port is PointPort)
                return (port as PointPort).Point;
            var owner = port.Owner;
            if (owner == null)
                return Vector2D.Empty;
            return owner.GetBoundingBox().Center;
        }

        /// <summary>
        /// Builds an axis-aligned path from start port, through a corner for each consecutive pair
        /// of route points, to end port. gp[1] and gp[n-2] fix where the path leaves and enters the
        /// ports. With n = 4 the result is start, startSp, corner(gp[1],gp[2]), endSp, end, which
        /// is five points.
        /// </summary>
        private static List<Vector2D> BuildCustomPath(ISupportConnectionLayout connection)
        {
            if (connection.CustomRoutePointsCount <= 2)
                return null;

            var result = new List<Vector2D>();
            var gp = connection.GetCustomRoute().ToArray();
            var n = gp.Length;
            var startSp = RayLineCross(connection.StartPort, gp[1]);
            var endSp = RayLineCross(connection.EndPort, gp[n - 2]);

            if (!startSp.HasValue || !endSp.HasValue)
                return null;

            if (n == 2)
                return null;

            result.Add(GetPoint(connection.StartPort));
            result.Add(startSp.Value);

            // Each pair must have defined and different orientations, so the path alternates
            // horizontal and vertical segments. A horizontal p1 gives the corner (p2.X, p1.Y).
            for (int i = 1; i < n - 2; i++)
            {
                var p1 = gp[i];
                var p2 = gp[i + 1];
                if (p1.Orientation == CustomRoutePointOrientation.Undefined ||
                    p2.Orientation == CustomRoutePointOrientation.Undefined ||
                    p1.Orientation == p2.Orientation)
                {
                    return null;
                }
                result.Add(p1.Orientation == CustomRoutePointOrientation.Horizontal ?
                    new Vector2D(p2.Point.X, p1.Point.Y) :
                    new Vector2D(p1.Point.X, p2.Point.Y));
            }

            result.Add(endSp.Value);
            result.Add(GetPoint(connection.EndPort));
            return result;
        }

        /// <summary>
        /// Projects the port position onto the route point's line. For a horizontal route point the
        /// result keeps the port's X and takes the route point's Y. For a vertical one it keeps the
        /// port's Y and takes the route point's X. Undefined gives null, which makes
        /// BuildCustomPath give up.
        /// </summary>
        private static Vector2D? RayLineCross(ConnectionPort port, ICustomRoutePoint routePoint)
        {
            var startPoint = GetPoint(port);
            var type = routePoint.Orientation;
            var p1 = startPoint;
            var p2 = routePoint.Point;
            Vector2D point = Vector2D.Empty;
            switch (type)
            {
                case CustomRoutePointOrientation.Horizontal:
                    point = new Vector2D(p1.X, p2.Y);
                    break;
                case CustomRoutePointOrientation.Vertical:
                    point = new Vector2D(p2.X, p1.Y);
                    break;
                case CustomRoutePointOrientation.Undefined:
                    return null;
            }
            return point;
        }
    }
}
