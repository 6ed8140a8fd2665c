/*
 * Draws an ammeter as the meter circle from MeterBase with a letter A centred on Position, in
 * 20-size Arial, in the Stroke colour.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.Ammeter")]
public class Ammeter : MeterBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        base.DrawElement(context, pen);
        context.DrawText("A", Position, TextAlign.Center, new Vector2D(0.5, 0.5), new Font("Arial", 20, false, false, false, false), Stroke);
    }
}
