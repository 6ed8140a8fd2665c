/*
 * Draws a gate outline whose sides rise straight from the bottom corners to mid-height and meet in
 * two quadratic curves at the top centre. A horizontal bar is drawn at 11/12 of the height. After
 * the base ports, three more ports are added on the bottom edge: left corner, right corner and
 * centre.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FaultTree.PriorityAndGate")]
	public class FaultTreePriorityAndGate : TextBlockBase
	{
		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			var path = new DrawingPathGeometry(Size.MultiplyComponents(0, 1), true, true);
			path.AddLine(Size.MultiplyComponents(0, .5));
			// Each curve uses a top corner as its control point, so the outline bulges toward that
			// corner on its way to (w/2, 0).
			path.AddQuadraticBezier(Size.MultiplyComponents(0, 0), Size.MultiplyComponents(.5, 0));
			path.AddQuadraticBezier(Size.MultiplyComponents(1, 0), Size.MultiplyComponents(1, .5));
			path.AddLine(Size.MultiplyComponents(1, 1));
			this.DrawGeometry(context, path);
			this.DrawLine(context, Size.MultiplyComponents(0, 11 / 12.0), Size.MultiplyComponents(1, 11 / 12.0));
		}
		#endregion Drawing
		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			// Positions are lambdas over Size, so after a resize they follow the new size.
			RegisterPort("left", () => Size.MultiplyComponents(new Vector2D(0, 1)), 90);
			RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 1)), 90);
			RegisterPort("bottom", () => Size.MultiplyComponents(new Vector2D(.5, 1)), 90);
		}

	}
}
