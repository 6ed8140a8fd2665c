namespace Belrelio.Diagrams.FlowCharts
{
	using System;
	using Belrelio.Drawing;
	using Belrelio.Serialization;

	[StoredClass("FlowCharts.Data")]
	public class FlowChartData : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context)
		{
			// The slant is a quarter of the shorter side; on a 100x40 shape it is 10.
			double displacement = Math.Min(Size.Y / 4, Size.X / 4);
			// The top edge is shifted right and the bottom edge left, so the parallelogram stays
			// within the box.
			Vector2D[] vertices =
			{
				new Vector2D(displacement, 0),
				new Vector2D(Size.X, 0),
				new Vector2D(Size.X - displacement, Size.Y),
				new Vector2D(0, Size.Y)
			};
			context.DrawPolygon(this, vertices);
		}
	}
}
