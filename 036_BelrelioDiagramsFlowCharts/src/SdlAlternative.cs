/*
 * SDL block drawn as a triangle with its apex at the top center and its base along the bottom
 * edge.
 */
using Belrelio.Diagrams;
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Sdl.Alternative")]
	public class SdlAlternative : TextBlockBase
	{
		public SdlAlternative()
		{ }

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawPolygon(context, new[] { Size.MultiplyComponents(0.5, 0), Size, Size.MultiplyComponents(0, 1) });
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			// The ports sit at the two bottom corners, (0, Y) and (X, Y), and are registered with
			// 180 and 0.
			this.RegisterPort("left", () => Size.MultiplyComponents(new Vector2D(0, 1)), 180);
			this.RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 1)), 0);
		}
	}
}
