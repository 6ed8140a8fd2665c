/*
 * Draws an AND gate as a path: the left side rises to half height, two quadratic curves meet at
 * the top middle, and the right side drops to the bottom corner. Three ports sit on the bottom
 * edge.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// _ Имя символа операции булевой алгебры (элемент "И") _
	/// </summary>
	[StoredClass("FaultTree.AndGate")]
	public class FaultTreeAndGate : TextBlockBase
	{
		#region Overriden

		protected override void DrawContent(IDrawingContext context)
		{
			DrawingPathGeometry geometry;
			geometry = new DrawingPathGeometry(Size.MultiplyComponents(0, 1), true, true);
			geometry.AddLine(Size.MultiplyComponents(0, 0.5));
			geometry.AddQuadraticBezier(Size.MultiplyComponents(0, 0), Size.MultiplyComponents(0.5, 0));
			geometry.AddQuadraticBezier(Size.MultiplyComponents(1, 0), Size.MultiplyComponents(1, 0.5));
			geometry.AddLine(Size.MultiplyComponents(1, 1));
			this.DrawGeometry(context, geometry);
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			// The left and right ports are at the bottom corners, not at the side midpoints, and
			// all three use direction 90.
			RegisterPort("left", () => Size.MultiplyComponents(new Vector2D(0, 1)), 90);
			RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 1)), 90);
			RegisterPort("bottom", () => Size.MultiplyComponents(new Vector2D(0.5, 1)), 90);
		}

		#endregion
	}
}
