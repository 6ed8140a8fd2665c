/*
 * Storable flowchart block drawn as an upward-pointing triangle that fills its size, with a
 * connection port on each slanted side.
 */
using Belrelio.Diagrams;
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.Extract")]
	public class FlowChartExtract : TextBlockBase
	{
		public FlowChartExtract()
		{ }

		protected override void DrawContent(IDrawingContext context)
		{
			Vector2D[] points = new[] { new Vector2D(0, this.Size.Y), new Vector2D(Size.X, Size.Y), new Vector2D(Size.X / 2, 0) };
			this.DrawPolygon(context, points);
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			// The point (X/4, Y/2) is the midpoint of the left edge from (0, Y) to (X/2, 0). The
			// right port mirrors it at 3X/4, and the two ports are registered with 180 and 0.
			this.RegisterPort("left", () =>
			{
				return new Vector2D(this.Size.X / 4, this.Size.Y / 2);
			}, 180);

			this.RegisterPort("right", () =>
			{
				return new Vector2D(3 * this.Size.X / 4, this.Size.Y / 2);
			}, 0);
		}
	}
}
