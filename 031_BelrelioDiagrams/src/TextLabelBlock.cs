/*
 * Draws the text label as a single rectangle filling its box from the origin to Size.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.TextLabel")]
	public class TextLabelBlock : TextBlockBase
	{
#region Drawing

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawRectangle(context, Vector2D.Empty, Size, 0);
		}

#endregion
	}
}
