/*
 * Draws an XNOR gate: the OR outline, the extra XOR curve and the output bubble. Input leads stop
 * at x = -5 and the output lead starts at x = 6.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.LogicGateNXOR")]
public class LogicGateNXOR : LogicGateBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        DrawOrSymbol(context, pen);
        DrawXorLine(context, pen);
        context.DrawEllipse(P(4, -1), new Vector2D(2, 2) * SizeStep, Fill, pen);
        DrawPins(context, pen, -5, 6);
    }
}
