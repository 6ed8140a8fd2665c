/*
 * Draws a DC source as the small circle with leads. Inside it are a horizontal stroke from x -3 to
 * -1 and a plus made of a vertical bar at x 2 crossed by a stroke from 1 to 3.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.DCSource")]
public class DCSource : CircuitLinearElement
{
    protected override Vector2D ElementSize => new(10, 8);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        DrawSmallCircle(context, pen, Fill);
        context.DrawLine(P(-3, 0), P(-1, 0), pen);
        context.DrawLine(P(2, 1), P(2, -1), pen);
        context.DrawLine(P(3, 0), P(1, 0), pen);
    }
}
