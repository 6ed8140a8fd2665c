/*
 * Draws a solid black triangle pointing down, with its base along the top edge. Ports named left
 * and right sit at the two top corners and follow Size.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Tqm.Move")]
	public class TqmMove : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context)
		{
			context.DrawPolygon(this, new []
			{
				Vector2D.Empty,
				Size.MultiplyComponents(1, 0),
				Size.MultiplyComponents(0.5, 1)
			}, FillPattern.Black);
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			RegisterPort("left", () => Size.MultiplyComponents(new Vector2D(0, 0)), 180);
			RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 0)), 0);
		}
	}
}
