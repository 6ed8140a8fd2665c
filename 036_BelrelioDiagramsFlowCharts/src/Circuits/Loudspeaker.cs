/*
 * Draws a loudspeaker in a 12 by 12 element: axial leads run to a small filled rectangle, and a
 * filled trapezoid opens upward from it to y=-6.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.Loudspeaker")]
    public class Loudspeaker : CircuitLinearElement
    {
        protected override Vector2D ElementSize
        {
            get { return new Vector2D(12, 12); }
        }

        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            context.DrawLine(P(-6, 0), P(-3, 0), pen);
            context.DrawLine(P(6, 0), P(3, 0), pen);
            context.DrawPolygon(new[] { P(-3, 2), P(-3, -2), P(3, -2), P(3, 2) }, Fill, pen);
            // The trapezoid shares the rectangle's top edge (y=-2, x=±3) and widens to the
            // element's full width at y=-6.
            context.DrawPolygon(new[] { P(6, -6), P(-6, -6), P(-3, -2), P(3, -2) }, Fill, pen);
        }
    }
}
