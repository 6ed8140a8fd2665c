/*
 * Draws an off-page reference as a pentagon whose bottom comes to a point at the center. The last
 * margin keeps the text above the lower 20% of the height, where the point is.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
	[StoredClass("FlowCharts.OffPageReference")]
	public class FlowChartOffPageReference : TextBlockBase {
		public override Margins TextMargins { get { return new Margins(4, 4, 4, Size.Y * 0.2); } }

		protected override void DrawContent(IDrawingContext context) {
			var points = new[] {
				new Vector2D(0, 0),
				new Vector2D(Size.X, 0),
				new Vector2D(Size.X, Size.Y * 0.8),
				new Vector2D(Size.X / 2, Size.Y),
				new Vector2D(0, Size.Y * 0.8)
			};
			this.DrawPolygon(context, points);
		}
	}
}
