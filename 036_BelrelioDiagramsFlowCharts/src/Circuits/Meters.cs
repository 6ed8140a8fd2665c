/*
 * MeterBase draws a filled small circle in a 10 by 8 two-terminal element. Each subclass calls the
 * base drawing first and then writes a single letter at the element's position. Voltmeter,
 * Ammeter, Wattmeter and Motor differ only in that letter.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    public abstract class MeterBase : CircuitLinearElement
    {
        protected override Vector2D ElementSize
        {
            get { return new Vector2D(10, 8); }
        }

        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            // Subclasses call this before drawing text, so the letter is drawn after the filled
            // circle rather than before it.
            DrawSmallCircle(context, pen, Fill);
        }
    }

    [StoredClass("Circuits.Voltmeter")]
    public class Voltmeter : MeterBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            base.DrawElement(context, pen);
            // The letter is placed at Position directly rather than through P, with alignment
            // (0.5, 0.5), a fixed Arial font of size 20 and the Stroke brush. Its size therefore
            // does not follow ElementSize or SizeStep.
            context.DrawText("V", Position, new Vector2D(0.5, 0.5), new Font("Arial", 20, false, false),
                Stroke);
        }
    }

    [StoredClass("Circuits.Ammeter")]
    public class Ammeter : MeterBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            base.DrawElement(context, pen);
            context.DrawText("A", Position, new Vector2D(0.5, 0.5), new Font("Arial", 20, false, false),
                Stroke);
        }
    }

    [StoredClass("Circuits.Wattmeter")]
    public class Wattmeter : MeterBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            base.DrawElement(context, pen);
            context.DrawText("W", Position, new Vector2D(0.5, 0.5), new Font("Arial", 20, false, false),
                Stroke);
        }
    }

    [StoredClass("Circuits.Motor")]
    public class Motor : MeterBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            base.DrawElement(context, pen);
            context.DrawText("M", Position, new Vector2D(0.5, 0.5), new Font("Arial", 20, false, false),
                Stroke);
        }
    }
}
