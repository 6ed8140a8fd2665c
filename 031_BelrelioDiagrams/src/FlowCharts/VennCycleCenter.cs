/*
 * Middle part of a Venn cycle: it sits at the cycle center with half the cycle radius and draws a
 * transparent ellipse, so only its text shows.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.VennCycleCenter")]
	public class VennCycleCenter : VennCyclePart
	{
		protected override Vector2D EllipseCenter => Center;

		protected override Vector2D PartRadius => new Vector2D(Parent.Radius / 2.0, Parent.Radius / 2.0);

		protected override void DrawContent(IDrawingContext context)
		{
			var r = PartRadius;

			context.DrawEllipse(EllipseCenter - r, r * 2, FillPattern.Transparent, Pen.Transparent);

			context.DrawText(Text, Bounds, VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground, TextFormat);
		}
	}
}
