/*
 * Draws the event as a hexagon, pointed at the left and right mid-heights, with flat top and
 * bottom edges from one sixth to five sixths of the width.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Epc.Event")]
	public class EpcEvent : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context) => DrawingExtensions.DrawPolygon(this, context, new[] {
			Size.MultiplyComponents(0, .5),
			Size.MultiplyComponents(1 / 6.0, 0),
			Size.MultiplyComponents(5 / 6.0, 0),
			Size.MultiplyComponents(1, .5),
			Size.MultiplyComponents(5 / 6.0, 1),
			Size.MultiplyComponents(1 / 6.0, 1),
		});
	}
}
