/*
 * Draws the text block as an ellipse filling its box, from the origin to Size.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.EllipseBlock")]
	public class EllipseBlock : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawEllipse(context, Vector2D.Empty, Size);
		}
	}
}
