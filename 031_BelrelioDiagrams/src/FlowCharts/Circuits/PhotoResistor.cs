/*
 * Draws a photoresistor: the resistor body plus a diagonal double arrow around (5, -5), running
 * from offset (6.5, -6.5) to (3.5, -3.5).
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.PhotoResistor")]
public class PhotoResistor : ResistorBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        base.DrawElement(context, pen);
        var c = new Vector2D(5, -5);
        DrawDArrow(context, PS(c+new Vector2D(1.5, -1.5)), PS(c+new Vector2D(-1.5, 1.5)), SizeStep, pen);
    }
}
