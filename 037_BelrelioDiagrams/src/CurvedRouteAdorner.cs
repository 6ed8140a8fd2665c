/*
 * Acts as a drag handle for one point of a curved connection, chosen by index into
 * Connection.Points. UpdateProperties also computes Point2, the difference between the view
 * position of the connection's first point (index 1) or last point (any other index) and Point.
 * CreateUIElement binds Point2 one way to the control. Dragging replaces the connection's
 * CustomRoute with a new two-point route.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing.Connections;
using System.Windows;
using System.Windows.Data;
using Belrelio;

namespace Belrelio.Diagrams
{
	public class CurvedRouteAdorner : RouteAdornerBase
	{
		int index;

		Vector2D point2;
		/// <summary>
		/// Returned by ComputePoint when the index is past the connection's points, instead of
		/// indexing out of range.
		/// </summary>
		readonly Vector2D infPoint = new Vector2D(-1000,-1000);

		public CurvedRouteAdorner(IContainer container, IDrawingElement element, RouteAdornerGroup adornerGroup, int index)
			: base(container, element, adornerGroup)
		{
			this.index = index;
		}

		public Vector2D Point2
		{
			get { return point2; }
			protected set
			{
				// PropertyChanged is raised only on an actual change, so repeated updates with the
				// same value do not refresh the binding.
				if (point2 != value)
				{
					point2 = value;
					RaisePropertyChanged("Point2");
				}
			}
		}

		protected override void UpdateProperties()
		{
			base.UpdateProperties();

			if (index == 1)
			{
				Point2 = View.ToView(Connection.Points.First()) - Point;
			}
			else
			{
				Point2 = View.ToView(Connection.Points.Last()) - Point;
			}
		}

		protected override Vector2D ComputePoint()
		{
			if (index >= Connection.Points.Count)
			{
				return infPoint;
			}

			return Connection.Points[index];
		}

		protected override void UpdateRoute(Vector2D point)
		{
			CustomRoute customRoute = new CustomRoute();

			// A start route of exactly two points is copied. Otherwise points 1 and 2 of the
			// current connection are used, which needs at least three points.
			if (StartRoute.Points.Count == 2)
			{
				customRoute.Points.Add(new CustomRoutePoint() { Point = StartRoute.Points[0].Point });
				customRoute.Points.Add(new CustomRoutePoint() { Point = StartRoute.Points[1].Point });
			}
			else
			{
				IList<Vector2D> points = Connection.Points;
				customRoute.Points.Add(new CustomRoutePoint() { Point = points[1] });
				customRoute.Points.Add(new CustomRoutePoint() { Point = points[2] });
			}

			// index-1 maps handle 1 to the first route point and handle 2 to the second. Any other
			// index falls outside the two-point route.
			customRoute.Points[index-1].Point = point;
			Connection.CustomRoute = customRoute;
		}

		public override Style GetControlStyle()
		{
			return AdornerStyles.CurvedPointManipulator;
		}

		public override FrameworkElement CreateUIElement()
		{
			var result = base.CreateUIElement();

			BindingHelper.SetBinding(result, AdornerControl.Point2Property, "Point2", null, null, BindingMode.OneWay);

			return result;
		}
	}
}
