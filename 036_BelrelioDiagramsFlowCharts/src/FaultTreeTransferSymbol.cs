/*
 * Draws a triangle with its apex at the top middle and its base on the bottom edge. Adds ports at
 * both bottom corners and at the bottom middle.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FaultTree.TransferSymbol")]
	public class FaultTreeTransferSymbol : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context)
		{
			context.DrawPolygon(this, new []
			{
				Size.MultiplyComponents(0.5, 0),
				Size.MultiplyComponents(1, 1),
				Size.MultiplyComponents(0, 1)
			});
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			// Each port position is a lambda, so it is recomputed from the current Size after a
			// resize.
			RegisterPort("left", () => Size.MultiplyComponents(new Vector2D(0, 1)), 90);
			RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 1)), 90);
			RegisterPort("bottom", () => Size.MultiplyComponents(new Vector2D(0.5, 1)), 90);
		}
	}
}
