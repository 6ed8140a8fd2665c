/*
 * Draws a rectangle whose right edge is notched inward to a point at mid-height, inset by 20% of
 * the width. The right port sits on that inner tip; for a width of 50, the tip is at x = 40.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Uml.SignalReceipt")]
	public class UmlSignalReceipt : TextBlockBase
	{
		protected double RelativeDisplacement => 0.2;

		protected override void DrawContent(IDrawingContext context)
		{
			context.DrawPolygon(this, new[]
			{
				Vector2D.Empty,
				Size.MultiplyComponents(1, 0),
				Size.MultiplyComponents(1 - RelativeDisplacement, 0.5),
				Size.MultiplyComponents(1, 1),
				Size.MultiplyComponents(0, 1),
			});
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1-RelativeDisplacement, 0.5)), 0);
		}
	}
}
