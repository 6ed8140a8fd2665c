/*
 * Drags a segment of a stepped connection across its orientation and writes the result back as the
 * connection's custom route. When the connection has no custom route yet, a trivial route with one
 * point per segment midpoint stands in for it. The start route is first corrected so its first and
 * last points line up with the connection's start and end. Each mouse move then rebuilds the route
 * from that start route, pins the dragged point's fixed coordinate, and adds stub points near the
 * start or end when the first or last point is dragged.
 */
using System;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents the route move operation for stepped route.
    /// </summary>
    public class SteppedRouteMoveOperation : RouteMoveOperationBase
    {
        /// <summary>
        /// Built once in the constructor from the connection's points as they are before the drag.
        /// </summary>
        CustomRoute trivialRoute;
                
        public SteppedRouteMoveOperation(IContainer container, Connection connection, int index) : base(container, connection, index)
        {
            trivialRoute = BuildTrivialRoute();
        }
       
        /// <inheritdoc/>
        public override void DrawOverlay(IDrawingContext context)
        {
        }

        /// <summary>
        /// Builds the trivial route for connection with two points.
        /// </summary>
        private CustomRoute BuildTrivialRoute()
        {
            var route = new CustomRoute();
            var connection = Connection;
            for (int i = 0; i < connection.Points.Count - 1; ++i)
            {
                Vector2D p1 = connection.Points[i];
                Vector2D p2 = connection.Points[i + 1];
                // Orientation follows the segment's longer axis, with ties counting as vertical;
                // e.g. (0, 0) to (10, 4) gives a horizontal point at (5, 2).
                var delta = (p1 - p2).Abs();
                route.Points.Add(new CustomRoutePoint()
                {
                    Point = (p1 + p2) / 2,
                    Orientation = delta.X > delta.Y ? CustomRoutePointOrientation.Horizontal : CustomRoutePointOrientation.Vertical
                });
            }
            return route;
        }

        private CustomRoutePointOrientation InvertOrientation(CustomRoutePointOrientation o)
        {
            // None, and any other value, maps to None.
            switch (o)
            {
                case CustomRoutePointOrientation.Horizontal:
                    return CustomRoutePointOrientation.Vertical;
                case CustomRoutePointOrientation.Vertical:
                    return CustomRoutePointOrientation.Horizontal;
                default:
                    return CustomRoutePointOrientation.None;

            }
        }

        /// <inheritdoc/>.
        protected override CustomRoute CustomRouteCorrecting(CustomRoute customRoute)
        {
            var newCustomRoute = new CustomRoute();
            for (int i = 0; i < customRoute.Points.Count; ++i)
            {
                Vector2D p = customRoute.Points[i].Point;
                if (i == 0)
                {
                    // The first route point moves to the first segment's midpoint, or to the
                    // single point if there is only one. It is then aligned with the start point
                    // on the axis across its orientation.
                    p = Connection.Points.Count > 1 ? (Connection.Points[0] + Connection.Points[1]) / 2 : Connection.Points[0];
                    if (customRoute.Points[i].Orientation == CustomRoutePointOrientation.Horizontal)
                        p.Y = Connection.StartPoint.Y;
                    else
                        p.X = Connection.StartPoint.X;
                }
                // Not else-if: with a single route point this block overwrites the first-point
                // result and aligns that point with the end point instead.
                if (i == customRoute.Points.Count - 1)
                {
                    p = Connection.Points.Count > 1 ? (Connection.Points[Connection.Points.Count - 1] + Connection.Points[Connection.Points.Count - 2]) / 2 : Connection.Points[0];
                    if (customRoute.Points[i].Orientation == CustomRoutePointOrientation.Horizontal)                     
                        p.Y = Connection.EndPoint.Y;
                    else
                        p.X = Connection.EndPoint.X;
                }
                newCustomRoute.Points.Add(new CustomRoutePoint() { Orientation = customRoute.Points[i].Orientation, Point = p });
            }
            return newCustomRoute;
        }

        /// <summary>
        /// Updates the route.
        /// </summary>
        protected override void UpdateRoute(Vector2D point)
        {
            var route = new CustomRoute();
            // Copies the corrected start route, so each mouse move starts over from it rather than
            // from the previous move.
            for (int i = 0; i < StartRoute.Points.Count; ++i)
                route.Points.Add(StartRoute.Points[i]);
            if (StartRoute.Points.Count == 0)
            {
                for (int i = 0; i < trivialRoute.Points.Count; ++i)
                    route.Points.Add(trivialRoute.Points[i]);
            }
            // A handle index past the end of the route leaves the connection unchanged.
            if (Index >= route.Points.Count)
                return;
            var cp = route.Points[Index];
            // Midpoint of connection segment Index, so Index + 1 must be a valid point index.
            var oldPoint = (Connection.Points[Index] + Connection.Points[Index + 1]) / 2;
            // A horizontal point moves only vertically and a vertical one only horizontally; e.g.
            // horizontal, old midpoint (40, 20), mouse (55, 30) gives (40, 30).
            if (cp.Orientation == CustomRoutePointOrientation.Horizontal)
                point.X = oldPoint.X;
            else point.Y = oldPoint.Y;
            route.Points[Index] = new CustomRoutePoint() { Point = point, Orientation = cp.Orientation };
            // For a two-point connection with no custom route, two points are added on each side
            // at a half and a quarter of the way from each end toward the trivial midpoint. Their
            // orientations alternate.
            if (Index == 0 && StartRoute.Points.Count == 0 && trivialRoute.Points.Count == 1)
            {
                var p = trivialRoute.Points[0];
                Vector2D tp1 = (Connection.StartPoint + p.Point) / 2;
                Vector2D tp2 = (Connection.StartPoint + tp1) / 2;
                route.Points.Insert(0, new CustomRoutePoint() { Point = tp1, Orientation = InvertOrientation(cp.Orientation) });
                route.Points.Insert(0, new CustomRoutePoint() { Point = tp2, Orientation = cp.Orientation });
                Vector2D tp3 = (Connection.EndPoint + p.Point) / 2;
                Vector2D tp4 = (Connection.EndPoint + tp3) / 2;
                route.Points.Add(new CustomRoutePoint() { Point = tp3, Orientation = InvertOrientation(cp.Orientation) });
                route.Points.Add(new CustomRoutePoint() { Point = tp4, Orientation = cp.Orientation });
            }
            else
            {
                // Computed before the inserts at the front, which would shift the indices.
                bool isLastPoint = Index == route.Points.Count - 1;
                if (Index == 0 )
                {
                    // Stubs are placed from cp, the route point before the drag, not from the new
                    // position.
                    Vector2D tp1 = (Connection.StartPoint + cp.Point) / 2;
                    Vector2D tp2 = (Connection.StartPoint + tp1) / 2;
                    route.Points.Insert(0, new CustomRoutePoint() { Point = tp1, Orientation = InvertOrientation(cp.Orientation) });
                    route.Points.Insert(0, new CustomRoutePoint() { Point = tp2, Orientation = cp.Orientation });
                }
                if (isLastPoint)
                {
                    Vector2D tp1 = (Connection.EndPoint + cp.Point) / 2;
                    Vector2D tp2 = (Connection.EndPoint + tp1) / 2;
                    route.Points.Add(new CustomRoutePoint() { Point = tp1, Orientation = InvertOrientation(cp.Orientation) });
                    route.Points.Add(new CustomRoutePoint() { Point = tp2, Orientation = cp.Orientation });
                }
            }
            Connection.CustomRoute = route;
        }
    }
}
