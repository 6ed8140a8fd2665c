/*
 * Fills the whole box with Fill and no border, then outlines it with a closed polyline through the
 * four corners. Text uses the full box.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.SwimlaneHeader")]
	public class SwimlaneHeader : SwimlaneBase
	{
		public override Rectangle2D TextBounds => new Rectangle2D(Vector2D.Empty, Size);

		protected override void DrawContent(IDrawingContext context)
		{
			var rect = new Rectangle2D(Vector2D.Empty, Size);
			context.DrawRectangle(Vector2D.Empty, Size, 0, Fill, Pen.Transparent);
			context.DrawClosedPolyLine(this, new[]{rect.TopLeft, rect.TopRight, rect.BottomRight, rect.BottomLeft});
			
		}
	}
}
