/*
 * Draws a plug-and-jack symbol on a 12 by 8 linear element: a lead from each side edge, with the
 * left one ending in a V that opens leftward from (-1, 0) and the right one in a V that opens
 * leftward from (2, 0).
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

// Plug and jack
[StoredClass("Circuits.PlugAndJack")]
public class PlugAndJack : CircuitLinearElement
{
    protected override Vector2D ElementSize => new (12, 8);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        context.DrawLine(P(-6,0), P(-1, 0), pen);
        context.DrawLine(P(6,0), P(2, 0), pen);
        context.DrawLine(P(2,0), P(-1, 3), pen);
        context.DrawLine(P(2,0), P(-1, -3), pen);
        context.DrawLine(P(-1,0), P(-4, 3), pen);
        context.DrawLine(P(-1,0), P(-4, -3), pen);
    }
}
