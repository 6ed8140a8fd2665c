/*
 * Shows two drag handles for a curved connection, placed on the connection's second and third
 * points, and starts a curved move operation when one is dragged. Each handle is drawn with a
 * dashed blue guide line to the connection end it belongs to.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	public class CurvedRouteAdorner : RouteAdornerBase
	{
		/// <summary>
		/// Model position used for a handle when the connection has no point at that slot.
		/// </summary>
		private readonly Vector2D infPoint = new Vector2D(-1000, -1000);

		public CurvedRouteAdorner(IContainer container, Connection connection) : base(container, connection)
		{
		}

		protected override OperationHandle CreateOperation(MouseData data, int pointIndex)
		{
			return new CurvedRouteMoveOperation(this.Container, this.Connection, pointIndex);
		}

		protected override int GetCount()
		{
			return 2;
		}

		protected override Vector2D GetPointAtIndex(int index)
		{
			var i = index + 1;
			return this.ViewModel.ToView(i < this.Connection.Points.Count ? this.Connection.Points[i] : this.infPoint);
		}

		protected override int GetRadiusAt(int index)
		{
			return 10;
		}

		protected override Color GetColor()
		{
			return Color.FromArgb(255, 41, 129, 0);
		}

		protected override void DrawPoint(IDrawingContext context, int index)
		{
			if (index < this.Connection.Points.Count)
			{
				Vector2D current = GetPointAtIndex(index);
				// index * (Count - 1) maps handle 0 to the first point and handle 1 to the last
				// point; with 4 points, handle 1 guides to Points[3].
				Vector2D target = this.ViewModel.ToView(this.Connection.Points[index * (this.Connection.Points.Count - 1)]);
				context.DrawLine(current, target, new Pen(FillPattern.Blue, 1.0, LinePattern.Dash));

				base.DrawPoint(context, index);
			}
		}
	}
}
