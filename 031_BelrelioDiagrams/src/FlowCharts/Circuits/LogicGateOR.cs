/*
 * Draws an OR gate: the OR outline, with input leads stopping at x = -5 and the output lead
 * starting at the tip, x = 4.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.LogicGateOR")]
public class LogicGateOR : LogicGateBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        DrawOrSymbol(context, pen);
        DrawPins(context, pen, -5, 4);
    }
}
