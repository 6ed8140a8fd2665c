/*
 * Draws a loudspeaker on a 12 by 12 element: leads from the side edges to a 6 by 4 body.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.Loudspeaker")]
public class Loudspeaker : CircuitLinearElement
{
    protected override Vector2D ElementSize => new (12, 12);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        context.DrawLine(P(-6, 0), P(-3, 0), pen); 
        context.DrawLine(P(6, 0), P(3, 0), pen); 
        context.DrawPolygon(new[] { P(-3, 2), P(-3, -2), P(3, -2), P(3, 2) }, Fill, pen); 
        // The cone shares the body's top edge at y = -2 and widens to the full width (x = ±6) at
        // the element's top edge, y = -6.
        context.DrawPolygon(new[] { P(6, -6), P(-6, -6), P(-3, -2), P(3, -2) }, Fill, pen); 
    }
}
