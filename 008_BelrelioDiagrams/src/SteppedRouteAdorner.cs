/*
 * Puts one drag handle at the midpoint of each route segment, drawn as a rectangle stretched along
 * the segment's main axis. Dragging a handle starts a stepped move for that segment index.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class SteppedRouteAdorner 
		: RouteAdornerBase
	{
        public SteppedRouteAdorner(IContainer container, Connection connection) 
			: base(container, connection)
		{            
        }

        protected override int GetCount()
        {
            // A route of n points has n - 1 segments, so three points give two handles.
            return Connection.Points.Count - 1;
        }

        protected override Color GetColor()
        {
            return Color.FromArgb(255, 41, 129, 0);
        }

        protected override int GetRadiusAt(int index)
        {
            // Handles grow from 8 to 10 once the custom route holds any points; the index is
            // ignored.
            if (Connection.CustomRoute.Points.Count > 0)
                return 10;
            else
                return 8;
        }

        protected override Vector2D GetPointAtIndex(int index)
        {
            return ViewModel.ToView((Connection.Points[index] + Connection.Points[index + 1]) / 2.0);
        }

        protected Direction GetDirectionAtIndex(int index)
        {
            var d = Connection.Points[index] - Connection.Points[index + 1];
            // Equal spans count as vertical; points (0,0) and (10,2) give d = (-10,-2), so the
            // segment is horizontal.
            if (Math.Abs(d.X) > Math.Abs(d.Y))
                return Direction.H;
            else
                return Direction.V;
        }

        protected override OperationHandle CreateOperation(MouseData data, int pointIndex)
        {
            return new SteppedRouteMoveOperation(Container, Connection, pointIndex);
        }

        protected override void DrawPointMarker(IDrawingContext context, Vector2D point, int index, double r, FillPattern fill, Pen pen)
        {
            // The box is centred on the point: for r = 8 a horizontal segment gets a 16 by 8 box
            // starting at point - (8, 4).
            if (GetDirectionAtIndex(index) == Direction.H)
                context.DrawRectangle(
                    point - new Vector2D(r, r / 2.0),
                    new Vector2D(r * 2.0, r),
                        2.0,
                        fill,
                        pen);
            else
                context.DrawRectangle(
                    point - new Vector2D(r / 2.0, r),
                    new Vector2D(r, r * 2.0),
                        2.0,
                        fill,
                        pen);
        }
    }
}
