using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

/// <summary>
/// Draws a thermistor: the resistor body crossed by a slash from (-5, 5) to (5, -5), with a short
/// foot from x = -6.5 to -5 at the bottom.
/// </summary>
[StoredClass("Circuits.Thermistor")]
public class Thermistor : ResistorBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        base.DrawElement(context, pen);
        context.DrawPolyline(new []{P(-6.5, 5), P(-5, 5), P(5, -5)}, pen);
    }
}
