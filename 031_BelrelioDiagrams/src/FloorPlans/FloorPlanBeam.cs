/*
 * Draws a beam as a white-filled rectangle of the element's size, with a long-dash line in the
 * stroke colour and width along its horizontal middle.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans;

[StoredClass("FloorPlans.Beam")]
public class FloorPlanBeam : RectangleBase
{
    protected override void DrawContent(IDrawingContext context)
    {
        this.DrawRectangle(context, Vector2D.Empty, Size, FillPattern.White, 0);
        context.DrawLine(new Vector2D(0, Size.Y / 2), new Vector2D(Size.X, Size.Y / 2), new Pen(Stroke, StrokeWidth, LinePattern.LongDash));
    }
}
