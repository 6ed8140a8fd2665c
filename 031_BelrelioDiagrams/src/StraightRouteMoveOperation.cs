/*
 * Adds or moves a point of a straight connection's custom route as the user drags a handle,
 * rebuilding the route from StartRoute on each move. Even handle indexes are segment midpoints:
 * dragging one inserts a new route point at Index / 2. Odd indexes are existing bend points, so
 * Index 3 replaces route point 1.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents a move operation for moving the points of the straight route.
    /// </summary>
    public class StraightRouteMoveOperation : RouteMoveOperationBase
    {
        public StraightRouteMoveOperation(IContainer container, Connection connection, int index) : base(container, connection, index)
        {
        }
        
        /// <inheritdoc/>
        public override void DrawOverlay(IDrawingContext context)
        {

        }

        /// <summary>
        /// Checks the middle.
        /// </summary>
        protected bool IsMiddle(int index) => index % 2 == 0;

        /// <inheritdoc/>.
        protected override void UpdateRoute(Vector2D point)
        {
            var route = new CustomRoute();
            for (int i = 0; i < StartRoute.Points.Count; ++i)
                route.Points.Add(StartRoute.Points[i]);
            if (IsMiddle(Index))
                route.Points.Insert(Index / 2, new CustomRoutePoint() { Point = point });
            else
                route.Points[(Index - 1) / 2] = new CustomRoutePoint() { Point = point  };
            // The whole route object is replaced rather than edited in place.
            Connection.CustomRoute = route;
        }
    }
}
