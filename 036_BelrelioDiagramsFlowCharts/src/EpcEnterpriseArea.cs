/*
 * Draws the block as an ellipse filling its whole box, from the origin to Size.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Epc.EnterpriseArea")]
	public class EpcEnterpriseArea : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context)
		{
			context.DrawEllipse(this, Vector2D.Empty, Size);
		}
	}
}
