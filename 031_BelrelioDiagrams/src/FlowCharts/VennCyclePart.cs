/*
 * Draws one circle of a Venn cycle with its text; the part center and per-axis radius below serve
 * both drawing and bounds.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.VennCyclePart")]
	public class VennCyclePart : CyclePartBase
	{
		public new VennCycle Parent => base.Parent as VennCycle;

		protected virtual Vector2D EllipseCenter
		{
			get
			{
				// Steps of -(2π − ClearanceAngle)/(Count−1) leave out the center element; 4
				// elements and no clearance give -2π/3 per index.
				var angle = (-(Math.PI * 2 - Parent.ClearanceAngle) / Math.Max(1, Count - 1)) * Index + Parent.StartAngle;
				var radius = Radius;
				return Center + new Vector2D(radius * Math.Cos(angle), radius * Math.Sin(angle));
			}
		}

		/// <summary>
		/// Radius 100 and Intersection (1.5, 1.5) give radii of 150.
		/// </summary>
		protected virtual Vector2D PartRadius => Parent.Radius * Parent.Intersection;

		protected override void DrawContent(IDrawingContext context)
		{
			var r = PartRadius;
			DrawingExtensions.DrawEllipse(this, context, EllipseCenter - r, r * 2);

			context.DrawText(Text, Bounds, VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground, TextFormat);
		}

		public override Rectangle2D Bounds
		{
			get
			{
				var center = EllipseCenter;
				var r = PartRadius;
				return new Rectangle2D(center - r, 2 * r);
			}
		}
	}
}
