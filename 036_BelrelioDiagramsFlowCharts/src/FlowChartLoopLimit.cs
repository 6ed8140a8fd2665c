/*
 * Draws a loop-limit symbol: a rectangle with both top corners cut off diagonally.
 */
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
	[StoredClass("FlowCharts.LoopLimit")]
	public class FlowChartLoopLimit : TextBlockBase {
		/// <summary>
		/// The corner cut is at most 20 and at most 20% of either side. For example, 150x60 gives
		/// min(20, 30, 12) = 12.
		/// </summary>
		protected double Displacement { get { return MathUtilities.Min(20, Size.X * 0.2, Size.Y * 0.2); } }
		public override Margins TextMargins { get { return new Margins(10, 10, 10, 4); } }
		
		protected override void DrawContent(IDrawingContext context) {
			var points = new[] {
				new Vector2D(0, Displacement),
				new Vector2D(Displacement, 0),
                new Vector2D(Size.X - Displacement, 0),
                new Vector2D(Size.X, Displacement),
                new Vector2D(Size.X, Size.Y),
                new Vector2D(0, Size.Y)
            };
			this.DrawPolygon(context, points);
		}
	}
}
