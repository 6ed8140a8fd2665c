/*
 * Draws a microphone as a filled small circle with a straight bar at y=-4 spanning the element's
 * full 10-unit width.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.Microphone")]
    public class Microphone : CircuitLinearElement
    {
        protected override Vector2D ElementSize
        {
            get { return new Vector2D(10, 8); }
        }

        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            DrawSmallCircle(context, pen, Fill);
            context.DrawLine(P(-5, -4), P(5, -4), pen);
        }
    }
}
