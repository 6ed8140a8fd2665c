/*
 * Draws a plug and jack in a 12 by 8 element as two nested chevrons on the axis, with a lead from
 * each edge.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.PlugAndJack")]
    public class PlugAndJack : CircuitLinearElement
    {
        protected override Vector2D ElementSize
        {
            get { return new Vector2D(12, 8); }
        }

        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            context.DrawLine(P(-6, 0), P(-1, 0), pen);
            context.DrawLine(P(6, 0), P(2, 0), pen);
            // One chevron points at (2,0) with arms back to (-1,±3). The other points at (-1,0),
            // where the left lead ends, with arms to (-4,±3).
            context.DrawLine(P(2, 0), P(-1, 3), pen);
            context.DrawLine(P(2, 0), P(-1, -3), pen);
            context.DrawLine(P(-1, 0), P(-4, 3), pen);
            context.DrawLine(P(-1, 0), P(-4, -3), pen);
        }
    }
}
