/*
 * Draws a microphone as the small circle with a bar across the element's top edge, y = -4, from x
 * = -5 to 5.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.Microphone")]
public class Microphone : CircuitLinearElement
{
    protected override Vector2D ElementSize => new(10, 8);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        DrawSmallCircle(context, pen, Fill);
        context.DrawLine(P(-5,-4), P(5, -4), pen);
    }
}
