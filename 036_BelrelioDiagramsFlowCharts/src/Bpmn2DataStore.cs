/*
 * Draws a data store as a cylinder. Its straight sides run from y = d to h - d, where d is one
 * ninth of the height, and arcs form the bottom and top caps. Two more arcs sit under the top rim,
 * spaced by Clearance, which is never more than 4. The top text margin is pushed down by d + 4 so
 * text starts below the top cap.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Данные
	/// </summary>
	[StoredClass("Bpmn2.DataStore")]
	public class Bpmn2DataStore : TextBlockBase
	{
		/// <summary>
		/// Смещение
		/// </summary>
		protected double Displacement
		{
			get
			{
				// Example: a height of 90 gives a displacement of 10, and Clearance is then
				// min(10, 4) = 4.
				return Size.Y / 9;
			}
		}

		/// <summary>
		/// Просвет
		/// </summary>
		protected double Clearance
		{
			get
			{
				return Math.Min(Displacement, 4);
			}
		}

		public override Margins TextMargins
		{
			get
			{
				return new Margins(4, 4, Displacement + 4, 4);
			}
		}

		protected override void DrawContent(IDrawingContext context)
		{
			double d = Displacement;
			double w = Size.X;
			double h = Size.Y;
			Vector2D[] poly = new Vector2D[]{
				new Vector2D(0, d),
				new Vector2D(0, h - d),
				new Vector2D(w, h - d),
				new Vector2D(w, d)
			};
			Vector2D center = new Vector2D(Size.X / 2, Displacement);
			DrawingPathGeometry geometry = 
				new DrawingPathGeometry()
				{
					StartPoint = poly[0]
				};
			geometry.AddLine(poly[1]);
			// The outline runs left side down, bottom arc to the right, and right side up.
			geometry.AddArc(center, 180, true, DrawingSweepDirection.Counterclockwise, poly[2]);
			geometry.AddLine(poly[3]);
			// These three arcs swing between the two top corners to trace the whole top ellipse
			// before the path ends back at poly[0].
			geometry.AddArc(center, 180, true, DrawingSweepDirection.Clockwise, poly[0]);
			geometry.AddArc(center, 180, true, DrawingSweepDirection.Clockwise, poly[3]);
			geometry.AddArc(center, 180, true, DrawingSweepDirection.Clockwise, poly[0]);
			this.DrawGeometry(context, geometry);
			Vector2D clearance = new Vector2D(0, Clearance);
			// The rim arcs join the top corners moved down by one and two clearances.
			this.DrawArc(context, poly[0] + clearance, poly[3] + clearance, 0, 1, center.X, center.Y, 0, this.GetPen());
			this.DrawArc(context, poly[0] + clearance * 2, poly[3] + clearance * 2, 0, 1, center.X, center.Y, 0, this.GetPen());
		}
	}
}
