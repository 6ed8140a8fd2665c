/*
 * Draws a box-shaped node: a front rectangle plus top and right faces shifted by the control
 * point. The shift defaults to (30, -30) and is clamped to X ≥ 0 and Y ≤ 0, so the faces always
 * lean up and right. The bounding box and the two added ports move with the same shift.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Узел
	/// </summary>
	[StoredClass("Uml.Node")]
	public class UmlNode : TextBlockBase
	{
		// параметры
		#region Параметры

		/// <summary>
		/// Параметры контрольных точек
		/// </summary>
		public static readonly AutomatedPropertyKey ControlPointPropertyKey = new AutomatedPropertyKey(new Vector2D(30, -30));

		/// <summary>
		/// Контрольная точка
		/// </summary>
		[AutomatedProperty(IsNotNull = false)]
		[UpdatesLayout]
		[UpdateConnections]
		[UpdatesVisuals]
		public Vector2D ControlPoint
		{
			get
			{
				return (Vector2D)GetValue(ControlPointPropertyKey);
			}
			set
			{
				SetValue(ControlPointPropertyKey, value);
			}
		}

		#endregion

		// вычисляемые
		#region Вычисляемые

		/// <summary>
		/// Контрольная точка
		/// </summary>
		public Vector2D AbsoluteControlPoint
		{
			get
			{
				// Both getter and setter clamp, e.g. a stored (-5, 10) reads as (0, 0) and the
				// faces collapse onto the rectangle's edges.
				return new Vector2D(Math.Max(0, ControlPoint.X), Math.Min(0, ControlPoint.Y));
			}
			set
			{
				ControlPoint = new Vector2D(Math.Max(0, value.X), Math.Min(0, value.Y));
			}
		}

		#endregion

		// переопределения
		#region Overriden

		public override Rectangle2D GetBoundingBox()
		{
			// The origin moves up by the shift's Y, turned by Rotation, and the size grows by the
			// shift's absolute components; unrotated, a 100×60 block with (30, -30) gives a box
			// 130×90 starting 30 higher.
			return new LogicalBounds(Location + new Vector2D(0, AbsoluteControlPoint.Y).Rotate(GeometryUtilities.ConvertToRadians(Rotation)), Size + AbsoluteControlPoint.AbsComponents(), Rotation).GetBoundingBox();
		}

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawRectangle(context, Vector2D.Empty, Size);
			// The top face joins the top edge to the same edge shifted by the control point, and
			// the next polygon does the same for the right edge.
			this.DrawPolygon(context, Vector2D.Empty, AbsoluteControlPoint, AbsoluteControlPoint + new Vector2D(Size.X, 0), new Vector2D(Size.X, 0));
			this.DrawPolygon(context, new Vector2D(Size.X, 0), new Vector2D(Size.X, 0) + AbsoluteControlPoint, Size + AbsoluteControlPoint, Size);
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			// Both ports are shifted by the control point, so they sit on the shifted faces rather
			// than on the front rectangle.
			RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 0.5)) + AbsoluteControlPoint, 0);
			RegisterPort("top", () => Size.MultiplyComponents(new Vector2D(0.5, 0)) + AbsoluteControlPoint, 270);
		}

		#endregion
	}
}
