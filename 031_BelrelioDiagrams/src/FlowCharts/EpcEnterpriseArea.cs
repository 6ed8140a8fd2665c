/*
 * Draws the enterprise area as an ellipse filling the block's size from its origin.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Epc.EnterpriseArea")]
	public class EpcEnterpriseArea : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context) => DrawingExtensions.DrawEllipse(this, context, Vector2D.Empty, Size);
	}
}
