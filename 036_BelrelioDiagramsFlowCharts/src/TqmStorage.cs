/*
 * Draws a triangle with its apex at the top centre and its base along the bottom edge. It adds
 * left and right ports at the bottom corners, with angles 180 and 0.
 */
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Tqm.Storage")]
	public class TqmStorage : TextBlockBase
	{
		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawPolygon(context, new[]
			{
				Size.MultiplyComponents(.5, 0),
				Size,
				Size.MultiplyComponents(0, 1)
			});
		}
		#endregion Drawing
		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			RegisterPort("left", () => Size.MultiplyComponents(new Vector2D(0, 1)), 180);
			RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 1)), 0);
		}
	}

}
