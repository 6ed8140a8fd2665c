/*
 * The centre piece of a Venn cycle: an invisible ellipse with transparent fill and pen, centred on
 * Center, with the text drawn over the part's bounds.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.VennCycleCenter")]
	public class VennCycleCenter : VennCyclePart
	{
		protected override Vector2D EllipseCenter => Center;

		protected override Vector2D PartRadius => new Vector2D(Parent.Radius / 2, Parent.Radius / 2);

		protected override void DrawContent(IDrawingContext context)
		{
			var r = PartRadius;
			// The ellipse is placed by its top-left corner and full size. For example, a parent
			// radius of 40 gives r = 20 and a 40×40 box around Center.
			context.DrawEllipse(EllipseCenter - r, r*2, FillPattern.Transparent, Pen.Transparent);
			context.DrawText(Text, Bounds, VerticalAlignment, TextAlignment, this.GetFont(),
				TextFill, TextBackground);
		}
	}
}
