/*
 * Drags one of the two control points of a curved connection. Each mouse move rebuilds a two-point
 * custom route, either from the snapshot taken at start or from the connection's current points,
 * and replaces the point at Index with the snapped mouse position. The overlay repeats the
 * adorner's dashed guide line.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	public class CurvedRouteMoveOperation : RouteMoveOperationBase
	{
		public CurvedRouteMoveOperation(IContainer container, Connection connection, int index) : base(container, connection, index)
		{
		}

		public override void DrawOverlay(IDrawingContext context)
		{
			int current = this.Index + 1;
			if (current < this.Connection.Points.Count)
			{
				Vector2D currentP = this.ViewModel.ToView(this.Connection.Points[current]);
				Vector2D targetP = this.ViewModel.ToView(this.Connection.Points[this.Index * (Connection.Points.Count - 1)]);
				context.DrawLine(currentP, targetP, new Pen(FillPattern.Blue, 1.0, LinePattern.Dash));
			}
		}

		protected override void UpdateRoute(Vector2D point)
		{
			CustomRoute route = new CustomRoute();
			if (StartRoute.Points.Count == 2)
			{
				route.Points.Add(new CustomRoutePoint {Point = StartRoute.Points[0].Point});
				route.Points.Add(new CustomRoutePoint {Point = StartRoute.Points[1].Point});
			}
			else
			{
				// Without a two-point snapshot, the control points are read from Points[1] and
				// Points[2], the same slots the adorner shows as handles.
				var points = this.Connection.Points;
				route.Points.Add(new CustomRoutePoint { Point = points[1] });
				route.Points.Add(new CustomRoutePoint { Point = points[2] });
			}
			route.Points[this.Index].Point = point;
			this.Connection.CustomRoute = route;
		}
	}
}
