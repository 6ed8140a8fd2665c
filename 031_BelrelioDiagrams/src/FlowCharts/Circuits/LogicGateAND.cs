/*
 * Draws an AND gate: the shared AND outline, with input leads ending on its back edge at x = -4
 * and the output lead starting at its tip, x = 4.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.LogicGateAND")]
public class LogicGateAND : LogicGateBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        DrawAndSymbol(context, pen);
        DrawPins(context, pen, -4, 4);
    }
}
