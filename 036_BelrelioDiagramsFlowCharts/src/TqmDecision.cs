/*
 * Draws a diamond filling the block's box, using the context's diamond helper.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Tqm.Decision")]
	public class TqmDecision : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context)
		{
			context.DrawDiamond(this, Vector2D.Empty, Size);
		}
	}
}
