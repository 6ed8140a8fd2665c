/*
 * Drag handle at the middle of one connection segment that moves the segment sideways to reshape a
 * stepped route. On drag, UpdateRoute builds a CustomRoute from the route saved at drag start, or
 * else from trivialRoute's per-segment midpoints. It then moves one point along a single axis and
 * adds bridging points at the ends. MouseDown rebuilds trivialRoute before each drag, and MouseUp
 * refreshes the connection's route.
 */
using System;
using System.Windows;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	public class SteppedRouteAdorner : RouteAdornerBase
	{
		public SteppedRouteAdorner(IContainer container, IDrawingElement element, RouteAdornerGroup adornerGroup, int index)
			: base(container, element, adornerGroup)
		{
			Index = index;
			this.trivialRoute = BuildTrivialRoute();
			// Visible only while the segment starting at Index exists, e.g. Index 2 needs four
			// points.
			this.GetIsVisible = () => Index + 1 < Connection.Points.Count;
		}

		private readonly Vector2D infPoint = new Vector2D(-1000, -1000);

		private CustomRoute trivialRoute;

		public int Index
		{
			get;
			private set;
		}

		/// <summary>
		/// While the adorner at index 0 is dragged, UpdateRoute inserts two points at the front.
		/// Every stepped adorner, the edited one included, therefore reads points two further on.
		/// </summary>
		private int ActualIndex
		{
			get
			{
				int index = this.Index;
				if(this.AdornerGroup.IsPointEdited)
				{
					// Проверим есть ли редактируемый адорнер
					SteppedRouteAdorner editedAdorner = AdornerGroup.EditedAdorner as SteppedRouteAdorner;
					if(editedAdorner != null)
					{
						// нам нужны только адорнеры до текущего
						if(editedAdorner.Index <= index)
						{
							// это первый адонер
							if(editedAdorner.Index == 0)
							{
								// смещаемся на 2 вправо (т.к. добавляется две точки)
								index += 2;
							}
						}
					}
				}
				return index;
			}
		}

		private double cursorAngle;
		/// <summary>
		/// Notifies only on a real change; set from GetCursorStyle.
		/// </summary>
		public double CursorAngle 
		{ 
			get
			{
				return cursorAngle;
			}

			private set
			{
				if (cursorAngle != value)
				{
					cursorAngle = value;
					RaisePropertyChanged("CursorAngle");
				}
			}
		}


		/// <summary>
		/// Midpoint of the segment at ActualIndex, e.g. (0,0) and (10,0) give (5,0); off-screen
		/// when there is no such segment.
		/// </summary>
		protected override Vector2D ComputePoint()
		{
			int index = ActualIndex;
			if (index + 1 >= Connection.Points.Count)
			{
				return infPoint;
			}
			return (Connection.Points[index] + Connection.Points[index + 1]) / 2;
		}

		private Vector2D ComputeSegm()
		{
			int index = ActualIndex;
			if (index + 1 >= Connection.Points.Count)
			{
				return infPoint;
			}

			return Connection.Points[index + 1] - Connection.Points[index];
		}

		private double ComputeAngle()
		{
			Vector2D segm = ComputeSegm();
			// Segments shorter than 1e-9 report angle 0.
			if (segm.Length < 0.000000001)
			{
				return 0;
			}
			return GeometryUtilities.ConvertToDegrees(segm.Angle);
		}


		protected override void UpdateRoute(Vector2D point)
		{
			// точки как есть
			CustomRoute customRoute = new CustomRoute();
			for (int i = 0; i < this.StartRoute.Points.Count; i++)
			{
				customRoute.Points.Add(this.StartRoute.Points[i]);				
			}
			// With no saved route, start from one midpoint per segment.
			if (this.StartRoute.Points.Count == 0)
			{
				for (int i = 0; i < this.trivialRoute.Points.Count; i++)
				{
					customRoute.Points.Add(this.trivialRoute.Points[i]);
				}
			}



			if (this.Index >= customRoute.Points.Count)
			{
				return;
			}

			ICustomRoutePoint beforeEdit = customRoute.Points[this.Index];

			Vector2D before = this.ComputePoint();
			
			// Only one coordinate follows the mouse: a Vertical point keeps the current midpoint's
			// X, any other keeps its Y.
			if (beforeEdit.Orientation == CustomRoutePointOrientation.Vertical)
			{
				point.X = before.X;
			}
			else
			{
				point.Y = before.Y;
			}

			this.dragPoint = point;

			customRoute.Points[this.Index] = new CustomRoutePoint() { Point = point, Orientation = beforeEdit.Orientation };

			// Dragging the only segment of an uncustomised route adds two points toward the start
			// and two toward the end, with alternating orientations. For example, start (0,0) and
			// midpoint (8,0) give pp (4,0) and oo (2,0).
			if (this.Index == 0 && this.StartRoute.Points.Count == 0 && this.trivialRoute.Points.Count == 1)
			{
				CustomRoutePoint beforeFirst = this.trivialRoute.Points[0];
				Vector2D pp = (this.Connection.StartPoint + beforeFirst.Point) / 2;
				Vector2D oo = (this.Connection.StartPoint + pp) / 2;
				customRoute.Points.Insert(0, new CustomRoutePoint() { Point = pp, Orientation = InvertOrientation(beforeEdit.Orientation) });
				customRoute.Points.Insert(0, new CustomRoutePoint() { Point = oo, Orientation = beforeEdit.Orientation });

				Vector2D mm = (this.Connection.EndPoint + beforeFirst.Point) / 2;
				Vector2D nn = (this.Connection.EndPoint + mm) / 2;
				customRoute.Points.Add(new CustomRoutePoint() { Point = mm, Orientation = InvertOrientation(beforeEdit.Orientation) });
				customRoute.Points.Add(new CustomRoutePoint() { Point = nn, Orientation = beforeEdit.Orientation });
			}
			else
			{

				// Editing the first point adds the same pair toward the start, which ActualIndex
				// compensates for.
				if (Index == 0)
				{
					Vector2D pp = (this.Connection.StartPoint + beforeEdit.Point) / 2;
					Vector2D oo = (this.Connection.StartPoint + pp) / 2;
					customRoute.Points.Insert(0, new CustomRoutePoint() { Point = pp, Orientation = InvertOrientation(beforeEdit.Orientation) });
					customRoute.Points.Insert(0, new CustomRoutePoint() { Point = oo, Orientation = beforeEdit.Orientation });
				}

				// Editing the last point likewise adds a pair toward the end.
				if (this.Index == customRoute.Points.Count - 1)
				{
					Vector2D mm = (this.Connection.EndPoint + beforeEdit.Point) / 2;
					Vector2D nn = (this.Connection.EndPoint + mm) / 2;
					customRoute.Points.Add(new CustomRoutePoint() { Point = mm, Orientation = InvertOrientation(beforeEdit.Orientation) });
					customRoute.Points.Add(new CustomRoutePoint() { Point = nn, Orientation = beforeEdit.Orientation });
				}
			}

			this.Connection.CustomRoute = customRoute;
		}


		/// <summary>
		/// Swaps Horizontal and Vertical; any other orientation becomes Free.
		/// </summary>
		private CustomRoutePointOrientation InvertOrientation(CustomRoutePointOrientation o)
		{
			switch(o)
			{
				case CustomRoutePointOrientation.Horizontal:
					return CustomRoutePointOrientation.Vertical;
				case CustomRoutePointOrientation.Vertical:
					return CustomRoutePointOrientation.Horizontal;
				default:
					return CustomRoutePointOrientation.Free;
			}
		}


		/// <summary>
		/// One midpoint per segment. A segment wider than tall gets Vertical, otherwise, ties
		/// included, Horizontal, so UpdateRoute moves it perpendicular to the segment.
		/// </summary>
		private CustomRoute BuildTrivialRoute()
		{
			CustomRoute result = new CustomRoute();

			Connection conn = this.Connection;
			for (int i = 0; i < conn.Points.Count - 1; i++)
			{
				Vector2D p1 = conn.Points[i];
				Vector2D p2 = conn.Points[i + 1];

				Vector2D ddd = (p1 - p2).AbsComponents();
				CustomRoutePointOrientation orientation =
					ddd.X > ddd.Y
					? CustomRoutePointOrientation.Vertical
					: CustomRoutePointOrientation.Horizontal;

				result.Points.Add(new CustomRoutePoint()
					{
						Point = (p1 + p2) / 2,
						Orientation = orientation
					});
			}
			return result;
		}

		/// <summary>
		/// Mostly vertical segments get the X move styles, others the Y ones. The secondary variant
		/// is used while the connection has no custom route.
		/// </summary>
		public override Style GetControlStyle()
		{

			// Вычислим в какую сторону сдвигать
			Vector2D segm = this.ComputeSegm();
			Vector2D nonZero = segm.AbsComponents();
			Style styleAdd =
				nonZero.X < nonZero.Y
				? AdornerStyles.MoveX
				: AdornerStyles.MoveY;

			Style styleAdd2 =
				nonZero.X < nonZero.Y
				? AdornerStyles.MoveXSecondary
				: AdornerStyles.MoveYSecondary;

			return this.Connection.CustomRoute.Points.Count != 0
				? styleAdd
				: styleAdd2;
		}


		protected override Style GetCursorStyle()
		{
			// Turns the cursor 90 degrees from the segment, e.g. horizontal (angle 0) gives 90.
			this.CursorAngle = this.ComputeAngle() + 90;
			return CursorStyles.Resize;
		}

		public override void MouseDown(MouseData data)
		{
			base.MouseDown(data);
			// Rebuilt so the fallback route matches the points at the start of this drag.
			this.trivialRoute = this.BuildTrivialRoute();
		}

		public override void MouseUp(MouseData data)
		{
			this.Connection.RefreshCustomRoute();
			base.MouseUp(data);
		}

		/// <summary>
		/// Snaps the first point to the first segment's midpoint, then aligns Y with StartPoint for
		/// Vertical points and X otherwise. The last point likewise uses the final segment and
		/// EndPoint. In a one-point route this end rule runs last and wins.
		/// </summary>
		protected override CustomRoute CustomRouteCorrecting(CustomRoute customRoute)
		{
			CustomRoute result = new CustomRoute();

			for (int i = 0; i < customRoute.Points.Count; i++)
			{
				Vector2D point = customRoute.Points[i].Point;
				if (i == 0)
				{
					if (this.Connection.Points.Count > 1)
					{
						point = (this.Connection.Points[0] + this.Connection.Points[1]) / 2;
					}
					else
					{
						point = this.Connection.Points[0];
					}
					if (customRoute.Points[i].Orientation == CustomRoutePointOrientation.Vertical)
					{
						point.Y = this.Connection.StartPoint.Y;
					}
					else
					{
						point.X = this.Connection.StartPoint.X;
					}
				}
				if (i == customRoute.Points.Count - 1)
				{
					if (this.Connection.Points.Count > 1)
					{
						point =
							(this.Connection.Points[this.Connection.Points.Count - 1]
							+ this.Connection.Points[this.Connection.Points.Count - 2]) / 2;
					}
					else
					{
						point = this.Connection.Points[0];
					}
					if (customRoute.Points[i].Orientation == CustomRoutePointOrientation.Vertical)
					{
						point.Y = this.Connection.EndPoint.Y;
					}
					else
					{
						point.X = this.Connection.EndPoint.X;
					}
				}

				result.Points.Add(
					new CustomRoutePoint()
					{
						Orientation = customRoute.Points[i].Orientation,
						Point = point
					}
				);
			}
			return result;
		}
	}
}
