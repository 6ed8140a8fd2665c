/*
 * Draws a sort symbol: a diamond through the midpoints of the edges.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
	[StoredClass("FlowCharts.Sort")]
	public class FlowChartSort : TextBlockBase {
		protected override void DrawContent(IDrawingContext context) {
			var points = new[] {
				new Vector2D(0, Size.Y / 2),
				new Vector2D(Size.X / 2, 0),
				new Vector2D(Size.X, Size.Y / 2),
				new Vector2D(Size.X / 2, Size.Y),
                new Vector2D(0, Size.Y / 2),
                new Vector2D(Size.X, Size.Y / 2),
			};
			this.DrawPolygon(context, points);
		}
	}
}
