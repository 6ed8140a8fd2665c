/*
 * Draws a hexagon with points at mid-height on the left and right, each point inset by one fifth
 * of the width. For example, width 100 gives an inset of 20. The left and right text margins equal
 * that inset, and the top and bottom margins are 4.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	using Belrelio.Drawing;
	using Belrelio.Serialization;

	[StoredClass("FlowCharts.Preparation")]
	public class FlowChartPreparation : TextBlockBase
	{
		protected double Displacement => Size.X * 0.2;

		protected override void DrawContent(IDrawingContext context)
		{
			var vertices = new[]
			{
				new Vector2D(0, Size.Y / 2),
				new Vector2D(Displacement, 0),
				new Vector2D(Size.X - Displacement, 0),
				new Vector2D(Size.X, Size.Y / 2),
				new Vector2D(Size.X - Displacement, Size.Y),
				new Vector2D(Displacement, Size.Y)
			};
			context.DrawPolygon(this, vertices);
		}

		public override Margins TextMargins 
			=> new Margins(Displacement, Displacement, 4, 4);
	}
}
