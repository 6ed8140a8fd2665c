/*
 * Draws a NOT gate on a 16 by 8 linear element: a triangle from its back at x = -4 to its tip at x
 * = 4, then the bubble, then leads from x = -8 to -4 and from 6 to 8.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.LogicGateNOT")]
public class LogicGateNOT : CircuitLinearElement
{
    protected override Vector2D ElementSize => new(16, 8);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        context.DrawPolygon(new[] { P(-4, 4), P(-4, -4), P(4, 0) }, Fill, pen);
        context.DrawEllipse(P(4, -1), new Vector2D(2, 2) * SizeStep, Fill, pen);
        context.DrawLine(P(-ElementSize.X / 2, 0), P(-4,0), pen);
        context.DrawLine(P(6, 0), P(ElementSize.X / 2, 0), pen);
    }
}
