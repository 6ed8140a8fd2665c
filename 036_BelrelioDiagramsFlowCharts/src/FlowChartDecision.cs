/*
 * Draws a diamond whose corners sit at the midpoints of the four box edges. The text margins are
 * built from the single value 10, keeping text away from the slanted sides.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	using Belrelio.Drawing;
	using Belrelio.Serialization;

	[StoredClass("FlowCharts.Decision")]
	public class FlowChartDecision : TextBlockBase
	{
		public override Margins TextMargins
		{
			get { return new Margins(10); }
		}

		protected override void DrawContent(IDrawingContext context)
		{
			var vertices = new[]
			{
				new Vector2D(Size.X / 2, 0),
				new Vector2D(Size.X, Size.Y / 2),
				new Vector2D(Size.X / 2, Size.Y),
				new Vector2D(0, Size.Y / 2)
			};
			context.DrawPolygon(this, vertices);
		}
	}
}
