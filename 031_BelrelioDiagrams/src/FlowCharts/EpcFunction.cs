/*
 * Draws the function as a rectangle over its whole size, passing 10 as the final argument.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Epc.Function")]
	public class EpcFunction : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context) => DrawingExtensions.DrawRectangle(this, context, Vector2D.Empty, Size, 10);
	}
}
