/*
 * Draws a square-cornered rectangle filling Size, then a polyline from the origin to the centre
 * and on to (Size.X, 0), forming the flap.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes {
	[StoredClass("Diagrams.Envelope")]
	public class Envelope : TextBlockBase {
		protected override void DrawContent(IDrawingContext context) {
			this.DrawRectangle(context, Vector2D.Empty, Size, 0);
			var points = new Vector2D[] {
				Vector2D.Empty,
				Size / 2,
				new Vector2D(Size.X, 0)
			};
			this.DrawPolyLine(context, points);
		}
	}

}
