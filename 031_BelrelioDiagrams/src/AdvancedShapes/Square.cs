/*
 * Draws a square of side 2*Radius centred in Size with no rounding; Size (100, 60) and Radius 30
 * span (20, 0) to (80, 60).
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[StoredClass("Diagrams.Square")]
	public class Square : SquareTextBlockBase
	{
		protected override void DrawContent(IDrawingContext context)
		{
			var center = Size / 2;
			var radii = new Vector2D(Radius, Radius);
			this.DrawRectangle(context, center - radii, radii * 2, 0);
		}




	}
}
