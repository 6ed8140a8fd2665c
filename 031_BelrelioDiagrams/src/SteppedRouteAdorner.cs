/*
 * Draws one handle at the midpoint of each segment of a stepped connection, so n points give n - 1
 * handles. Dragging a handle starts a SteppedRouteMoveOperation for that segment. Each marker is a
 * rectangle stretched along its segment's dominant axis.
 */
using System;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents adorned for moving the segments of the stepped route.
    /// </summary>
    public class SteppedRouteAdorner : RouteAdornerBase
    {
        public SteppedRouteAdorner(IContainer container, Connection connection) : base(container, connection)
        {
        }

        /// <inheritdoc/>
        protected override int GetCount() => Connection.Points.Count - 1;

        /// <inheritdoc/>
        protected override Color GetColor() => Color.FromArgb(0xff, 0x29, 0x81, 0x00);

        /// <inheritdoc/>
        protected override int GetRadiusAt(int index)
        {
            // Handles have radius 8 while the connection has no custom route points and 10 once it
            // has any; the index is not used.
            if (Connection.CustomRoute.Points.Count <= 0)
                return 8;
            else
                return 10;
        }

        /// <inheritdoc/>
        protected override Vector2D GetPointAtIndex(int index) => ViewModel.ToView((Connection.Points[index] + Connection.Points[index + 1]) / 2);

        protected Direction GetDirectionAtIndex(int index)
        {
            Vector2D dir = Connection.Points[index] - Connection.Points[index + 1];
            // Ties count as vertical; e.g. a segment from (0, 0) to (5, 5) is vertical.
            if (Math.Abs(dir.X) > Math.Abs(dir.Y))
                return Direction.Horizontal;
            else
                return Direction.Vertical;
        }

        /// <inheritdoc/>
        protected override OperationHandle CreateOperation(MouseData data, int pointIndex) => new SteppedRouteMoveOperation(Container, Connection, pointIndex);

        /// <inheritdoc/>
        protected override void DrawPointMarker(IDrawingContext context, Vector2D point, int index, double r, FillPattern fill, Pen pen)
        {
            // A horizontal segment gets a 2r by r rectangle centred on the point, a vertical one
            // an r by 2r rectangle.
            if (GetDirectionAtIndex(index) == Direction.Horizontal)
                context.DrawRectangle(point - new Vector2D(r, r / 2), new Vector2D(r * 2, r), 2, fill, pen);
            else
                context.DrawRectangle(point - new Vector2D(r / 2, r), new Vector2D(r, r * 2), 2, fill, pen);
        }
    }
}
