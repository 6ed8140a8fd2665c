/*
 * Adds eight ports to a rectangle block, two on each side at the quarter and three-quarter points,
 * with angle 180 on the left, 0 on the right, 270 on top and 90 on the bottom.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("MindMap.Rectangle")]
	public class MindMapRectangle : RectangleBlock
    {
        protected override void RegisterPorts()
	    {
            base.RegisterPorts();
			// Positions are fractions of Size inside lambdas, so a 200 by 80 rectangle puts left1
			// at (0, 20) and left2 at (0, 60).
			RegisterPort("left1", () => Size.MultiplyComponents(new Vector2D(0, 0.25)), 180);
			RegisterPort("left2", () => Size.MultiplyComponents(new Vector2D(0, 0.75)), 180);
			RegisterPort("right1", () => Size.MultiplyComponents(new Vector2D(1, 0.25)), 0);
			RegisterPort("right2", () => Size.MultiplyComponents(new Vector2D(1, 0.75)), 0);
			RegisterPort("top1", () => Size.MultiplyComponents(new Vector2D(0.25, 0)), 270);
			RegisterPort("top2", () => Size.MultiplyComponents(new Vector2D(0.75, 0)), 270);
			RegisterPort("bottom1", () => Size.MultiplyComponents(new Vector2D(0.25, 1)), 90);
			RegisterPort("bottom2", () => Size.MultiplyComponents(new Vector2D(0.75, 1)), 90);
		}
	}
}
