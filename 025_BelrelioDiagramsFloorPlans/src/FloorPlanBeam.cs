/*
 * Draws a structural beam as a white-filled rectangle with a long-dashed line across its middle.
 */
using Belrelio.Diagrams.Properties;
using Belrelio.Drawing;
using Belrelio.Framework;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans {
  [StoredClass("FloorPlans.Beam")]
  public class FloorPlanBeam : RectangleBase {
    protected override void DrawContent(IDrawingContext context) {
      DrawRectangle(context, Vector2D.Empty, Size, FillPattern.White);
      // The dashed line runs the full width at half the height, from (0, Size.Y/2) to (Size.X,
      // Size.Y/2).
      context.DrawLine(new Vector2D(0, Size.Y/2), new Vector2D(Size.X, Size.Y/2), new Pen(Stroke, StrokeWidth, LinePattern.LongDash));
    }
  }
}
