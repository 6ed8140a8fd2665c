/*
 * Draws a manual-input symbol whose top edge runs from (0, 20% of the height) to the top-right
 * corner. The text margin and an extra top port follow that slanted edge.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
	[StoredClass("FlowCharts.ManualInput")]
    public class FlowChartManualInput : TextBlockBase {
		protected double Displacement { get { return Size.Y * 0.2; } }

		protected override void DrawContent(IDrawingContext context) {
			var points = new[] {
				new Vector2D(0, Displacement),
                new Vector2D(Size.X, 0),
                new Vector2D(Size.X, Size.Y),
                new Vector2D(0, Size.Y)
            };
			this.DrawPolygon(context, points);
		}

        public override Margins TextMargins { get { return new Margins(4, 4, Displacement, 4); } }

        protected override void RegisterPorts() {
            base.RegisterPorts();
            // This is the midpoint of the slanted edge between (0, Displacement) and (Size.X, 0).
            RegisterPort("top", () => new Vector2D(Size.X / 2, Displacement / 2), 270);
        }
	}
}
