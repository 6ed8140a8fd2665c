/*
 * Draws a NAND gate: the AND outline plus a bubble drawn from (4, -1) with a size of 2 SizeStep.
 * The output lead starts at x = 6, past the bubble.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.LogicGateNAND")]
public class LogicGateNAND : LogicGateBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        DrawAndSymbol(context, pen);
        context.DrawEllipse(P(4, - 1), new Vector2D(2,2) * SizeStep, Fill, pen);
        DrawPins(context, pen, -4, 6);
    }
}
