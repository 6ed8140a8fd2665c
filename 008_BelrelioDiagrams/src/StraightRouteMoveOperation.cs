/*
 * Moves or adds a bend on a straight connection's custom route, rebuilding the route from the
 * start snapshot on each move.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	public class StraightRouteMoveOperation : RouteMoveOperationBase
	{
		public StraightRouteMoveOperation(IContainer container, Connection connection, int index) : base(container, connection, index)
		{
		}

		public override void DrawOverlay(IDrawingContext context)
		{
		}

		protected bool IsMiddle(int index)
		{
			return index % 2 == 0;
		}

		protected override void UpdateRoute(Vector2D point)
		{
			CustomRoute route = new CustomRoute();
			for (int i = 0; i < StartRoute.Points.Count; i++)
			{
				route.Points.Add(this.StartRoute.Points[i]);
			}
			// Even handle indexes insert a new point at Index / 2, and odd ones replace point
			// (Index - 1) / 2; for example, index 2 inserts at 1 and index 3 replaces point 1.
			if (IsMiddle(this.Index))
			{
				route.Points.Insert(this.Index / 2, new CustomRoutePoint { Point = point });
			}
			else
			{
				route.Points[(this.Index - 1) / 2] = new CustomRoutePoint{ Point =  point};
			}
			this.Connection.CustomRoute = route;
		}
	}
}
