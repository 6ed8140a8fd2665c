/*
 * Drags one bend of a stepped connection, whose custom route points each carry a horizontal or
 * vertical orientation. A fallback route with one point per connection segment is built at
 * construction, and the start snapshot is re-anchored to the connection ends. Each move rebuilds
 * the route, locks the dragged point to one axis, and adds lead-in points next to the start or end
 * when the first or last bend moves.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	public class SteppedRouteMoveOperation : RouteMoveOperationBase
	{
		private CustomRoute trivialRoute;

		public SteppedRouteMoveOperation(IContainer container, Connection connection, int index) : base(container, connection, index)
		{
			trivialRoute = BuildTrivialRoute();
		}

		public override void DrawOverlay(IDrawingContext context)
		{
		}

		protected override void UpdateRoute(Vector2D point)
		{
			CustomRoute route = new CustomRoute();
			for (int i = 0; i < StartRoute.Points.Count; i++)
			{
				route.Points.Add(this.StartRoute.Points[i]);
			}
			// With no stored custom route, the fallback route supplies the points to drag.
			if (StartRoute.Points.Count == 0)
			{
				for (int i = 0; i < trivialRoute.Points.Count; i++)
				{
					route.Points.Add(this.trivialRoute.Points[i]);
				}
			}
			if (this.Index >= route.Points.Count)
				return;
			var customRoutePoint = route.Points[this.Index];
			// A Horizontal point keeps the X of the midpoint of connection segment Index and
			// follows the mouse only in Y; a Vertical point keeps that midpoint's Y instead.
			var center = (this.Connection.Points[this.Index] + this.Connection.Points[this.Index + 1]) / 2;
			if (customRoutePoint.Orientation == CustomRoutePointOrientation.Horizontal)
			{
				point.X = center.X;
			}
			else
			{
				point.Y = center.Y;
			}
			route.Points[this.Index] = new CustomRoutePoint { Point = point, Orientation = customRoutePoint.Orientation };
			// For a straight two-point connection with no custom route, two points are inserted
			// before the dragged point and two appended after, at half and quarter distances
			// toward the ends. With start (0,0), fallback point (100,0) and end (200,0), the route
			// becomes (25,0), (50,0), dragged point, (150,0), (175,0), with orientations original,
			// inverted, original, inverted, original.
			if (this.Index == 0 && StartRoute.Points.Count == 0 && trivialRoute.Points.Count == 1)
			{
				CustomRoutePoint tryPoint = trivialRoute.Points[0];
				var tryVisualPoint = (this.Connection.StartPoint + tryPoint.Point) / 2;
				var tryVisualPointStart = (this.Connection.StartPoint + tryVisualPoint) / 2;
				route.Points.Insert(0, new CustomRoutePoint { Point = tryVisualPoint, Orientation = InvertOrientation(customRoutePoint.Orientation) });
				route.Points.Insert(0, new CustomRoutePoint { Point = tryVisualPointStart, Orientation = customRoutePoint.Orientation });
				var tryEndPoint = (this.Connection.EndPoint + tryPoint.Point) / 2;
				var tryEndVisualPoint = (this.Connection.EndPoint + tryEndPoint) / 2;
				route.Points.Add(new CustomRoutePoint { Point = tryEndPoint, Orientation = InvertOrientation(customRoutePoint.Orientation) });
				route.Points.Add(new CustomRoutePoint { Point = tryEndVisualPoint, Orientation = customRoutePoint.Orientation });
			}
			else
			{
				// Taken before any insertion at the front, which would shift the count; a
				// single-point route counts as both first and last.
				bool isLastPoint = this.Index == route.Points.Count - 1;

				if (this.Index == 0)
				{
					// Lead-in points are derived from the bend's position before this drag, not
					// from the new mouse position.
					var tryPoint = (this.Connection.StartPoint + customRoutePoint.Point) / 2;
					var tryVisualPoint = (this.Connection.StartPoint + tryPoint) / 2;
					route.Points.Insert(0, new CustomRoutePoint { Point = tryPoint, Orientation = InvertOrientation(customRoutePoint.Orientation) });
					route.Points.Insert(0, new CustomRoutePoint { Point = tryVisualPoint, Orientation = customRoutePoint.Orientation });
				}

				if (isLastPoint)
				{
					var tryPoint = (this.Connection.EndPoint + customRoutePoint.Point) / 2;
					var tryVisualPoint = (this.Connection.EndPoint + tryPoint) / 2;
					route.Points.Add(new CustomRoutePoint { Point = tryPoint, Orientation = InvertOrientation(customRoutePoint.Orientation) });
					route.Points.Add(new CustomRoutePoint { Point = tryVisualPoint, Orientation = customRoutePoint.Orientation });
				}
			}
			this.Connection.CustomRoute = route;
		}

		/// <summary>
		/// Builds one midpoint per connection segment. For example, (0,0) to (100,20) gives (50,10)
		/// Horizontal because |dx| 100 exceeds |dy| 20; a tie gives Vertical.
		/// </summary>
		private CustomRoute BuildTrivialRoute()
		{
			CustomRoute route = new CustomRoute();
			var c = this.Connection;
			for(int i = 0; i < c.Points.Count - 1; i++)
			{
				var a = c.Points[i];
				var b = c.Points[i + 1];
				var del = (a - b).AbsComponents();
				var o = del.X > del.Y ? CustomRoutePointOrientation.Horizontal : CustomRoutePointOrientation.Vertical;
				route.Points.Add(new CustomRoutePoint { Point = (a + b) / 2, Orientation =  o});
			}
			return route;
		}

		private CustomRoutePointOrientation InvertOrientation(CustomRoutePointOrientation o)
		{
			switch (o)
			{
				case CustomRoutePointOrientation.Horizontal:
					return CustomRoutePointOrientation.Vertical;

				case CustomRoutePointOrientation.Vertical:
					return CustomRoutePointOrientation.Horizontal;

				default:
					return CustomRoutePointOrientation.Undefined;
			}
		}

		/// <summary>
		/// Pins the first route point to the midpoint of the first connection segment, taking its Y
		/// (Horizontal) or X (Vertical) from StartPoint, and pins the last point to the last
		/// segment using EndPoint. For a one-point route the last-point rule runs second and wins.
		/// </summary>
		protected override CustomRoute CustomRouteCorrecting(CustomRoute customRoute)
		{
			var route = new CustomRoute();
			for (int i = 0; i < customRoute.Points.Count; i++)
			{
				var p = customRoute.Points[i].Point;
				if (i == 0)
				{
					p = this.Connection.Points.Count > 1 ? (this.Connection.Points[0] + this.Connection.Points[1]) / 2 : this.Connection.Points[0];
					if (customRoute.Points[i].Orientation == CustomRoutePointOrientation.Horizontal)
					{
						p.Y = this.Connection.StartPoint.Y;
					}
					else
					{
						p.X = this.Connection.StartPoint.X;
					}
				}
				if (i == customRoute.Points.Count - 1)
				{
					p = this.Connection.Points.Count > 1 ? (this.Connection.Points[this.Connection.Points.Count - 1] + this.Connection.Points[this.Connection.Points.Count - 2]) / 2 : this.Connection.Points[0];
					if (customRoute.Points[i].Orientation == CustomRoutePointOrientation.Horizontal)
					{
						p.Y = this.Connection.EndPoint.Y;
					}
					else
					{
						p.X = this.Connection.EndPoint.X;
					}
				}
				route.Points.Add(new CustomRoutePoint { Orientation = customRoute.Points[i].Orientation, Point = p });
			}
			return route;
		}
	}
}
