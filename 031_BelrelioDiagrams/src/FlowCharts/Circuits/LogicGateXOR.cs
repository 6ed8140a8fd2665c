/*
 * Draws an XOR gate: the OR outline plus the extra back curve. Its leads are the same as the OR
 * gate's, -5 and 4.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.LogicGateXOR")]
public class LogicGateXOR : LogicGateBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        DrawOrSymbol(context, pen);
        DrawXorLine(context, pen);
        DrawPins(context, pen, -5, 4);
    }
}
