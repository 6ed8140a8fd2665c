/*
 * Draws a fault-tree OR gate as a closed path of three quadratic curves. The path starts at the
 * bottom-left corner, rises to the top center, falls to the bottom-right corner, and returns along
 * a base curve whose control point sits at 0.7 of the height.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
	[StoredClass("FaultTree.OrGate")]
	public class FaultTreeOrGate : TextBlockBase {
		protected override void DrawContent(IDrawingContext context) {
			var geometry = new DrawingPathGeometry (Size.MultiplyComponents(0d, 1d), true, true);
			geometry.AddQuadraticBezier(Size.MultiplyComponents(0, 0.5), Size.MultiplyComponents(0.5, 0));
			geometry.AddQuadraticBezier(Size.MultiplyComponents(1, 0.5), Size.MultiplyComponents(1, 1));
			geometry.AddQuadraticBezier(Size.MultiplyComponents(0.5, 0.7), Size.MultiplyComponents(0, 1));
			this.DrawGeometry(context, geometry);
		}

		protected override void RegisterPorts() {
			base.RegisterPorts();
			RegisterPort("left", () => Size.MultiplyComponents(new Vector2D(0, 1)), 090);
			RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 1)), 090);
            // This port sits at the midpoint of the base curve. The height there is 0.25*1 +
            // 0.5*0.7 + 0.25*1 = 0.85, so the port lies on the outline.
            RegisterPort("bottom", () => Size.MultiplyComponents(new Vector2D(0.5, 0.85)), 090);
        }
	}
}
