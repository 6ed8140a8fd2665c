/*
 * Draws a voltmeter as the meter circle with a letter V centred on Position, in 20-size Arial, in
 * the Stroke colour.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.Voltmeter")]
public class Voltmeter : MeterBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        base.DrawElement(context, pen);
        context.DrawText("V", Position, TextAlign.Center, new Vector2D(0.5, 0.5), new Font("Arial", 20, false, false, false, false), Stroke);
    }
}
