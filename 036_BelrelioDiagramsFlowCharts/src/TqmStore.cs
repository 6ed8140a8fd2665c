/*
 * Draws a solid black triangle pointing up, with its base along the bottom edge; Size itself is
 * the bottom-right vertex. Ports named left and right sit at the two bottom corners.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Tqm.Store")]
	public class TqmStore : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context)
		{
			context.DrawPolygon(this, new []
			{
				Size.MultiplyComponents(0.5, 0),
				Size,
				Size.MultiplyComponents(0, 1)
			}, FillPattern.Black);
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			RegisterPort("left", () => Size.MultiplyComponents(new Vector2D(0, 1)), 180);
			RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 1)), 0);
		}

	}
}
