/*
 * Draws an arc from the origin to the Size corner and a line on to (0, Size.Y); after the base
 * ports it registers the top port at the origin and the right port at Size, the ends of the arc.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes {
	[StoredClass("Diagrams.QuarterEllipse")]
	public class QuarterEllipse : TextBlockBase {
		protected override void DrawContent(IDrawingContext context) {
			var geom = new DrawingPathGeometry(new Vector2D(0, 0), true, true);
			geom.AddArc( new Vector2D( Size.Y, Size.X), 90, false, DrawingSweepDirection.Clockwise, Size);
			geom.AddLine(new Vector2D(0, Size.Y));
			this.DrawGeometry(context, geom);
		}


		protected override void RegisterPorts() {
			base.RegisterPorts();
			RegisterPort(topPortName, () => Vector2D.Empty, 270);
			RegisterPort(rightPortName, () => Size, 0);
		}
	}
}
