/*
 * Draws the component as a rectangle over its whole size, passing 10 as the final argument.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Epc.Component")]
	public class EpcComponent : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context) => DrawingExtensions.DrawRectangle(this, context, Vector2D.Empty, Size, 10);
	}
}
