/*
 * Draws the shape as a rectangle over its whole size, passing 0 as the final argument, where the
 * component passes 10.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Epc.InformationalOrMaterial")]
	public class EpcInformationalOrMaterial : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context) => DrawingExtensions.DrawRectangle(this, context, Vector2D.Empty, Size, 0);
	}
}
