/*
 * Draws a circle of Radius centred in the box with an X through it. Each stroke ends on the circle
 * because an offset of r/√2 on both axes lies at 45 degrees on it; r = 10 gives dr ≈ 7.07.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	using System;
	using Belrelio.Drawing;
	using Belrelio.Serialization;

	[StoredClass("FlowCharts.SummingJunction")]
	public class FlowChartSummingJunction : SquareTextBlockBase
	{
		protected override void DrawContent(IDrawingContext context)
		{
			var x = Size.X / 2;
			var y = Size.Y / 2;
			var r = Radius;
			var dr = r / Math.Sqrt(2);

			context.DrawEllipse(this, new Vector2D(x - r, y - r), new Vector2D(2 * r, 2 * r));
			context.DrawLine(this, new Vector2D(x - dr, y - dr), new Vector2D(x + dr, y + dr));
			context.DrawLine(this, new Vector2D(x - dr, y + dr), new Vector2D(x + dr, y - dr));
		}
	}
}
