/*
 * Draws a NOR gate: the OR outline plus the bubble at (4, -1). Input leads stop at x = -5 and the
 * output lead starts at x = 6.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.LogicGateNOR")]
public class LogicGateNOR : LogicGateBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        DrawOrSymbol(context, pen);
        context.DrawEllipse(P(4, -1), new Vector2D(2, 2) * SizeStep, Fill, pen);
        DrawPins(context, pen, -5, 6);
    }
}
