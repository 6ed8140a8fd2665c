/*
 * LogicGateBase fixes a 16 by 8 size for two-input logic gates, registers their in1, in2 and out
 * ports, and supplies the body shapes and lead drawing. Each gate's DrawElement combines the AND
 * or OR body, the extra XOR curve and an inversion circle, then calls DrawPins with the x values
 * where that body begins and ends. The NOT gate instead derives from CircuitLinearElement and
 * draws its own triangle and leads.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    public abstract class LogicGateBase : CircuitElementBase
    {
        protected const string in1PortName = "in1";
        protected const string in2PortName = "in2";
        protected const string outPortName = "out";

        protected override Vector2D ElementSize
        {
            get { return new Vector2D(16, 8); }
        }

        /// <summary>
        /// After the base ports are registered, the inputs sit on the left edge at y=-2 and y=2
        /// facing 180, and the output sits on the right edge at y=0 facing 0. With a width of 16
        /// these edges are x=-8 and x=8.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            RegisterPort(in1PortName, new Vector2D(-ElementSize.X/2, -2), 180);
            RegisterPort(in2PortName, new Vector2D(-ElementSize.X/2, 2), 180);
            RegisterPort(outPortName, new Vector2D(ElementSize.X/2, 0), 0);
        }

        /// <summary>
        /// d1 is where the input leads meet the back of the body and d2 is where the output lead
        /// leaves its front, so the leads run from the element edges at x=±8 to the body.
        /// </summary>
        protected void DrawPins(IDrawingContext context, Drawing.Pen pen, double d1, double d2)
        {
            context.DrawLine(P(-ElementSize.X/2, -2), P(d1, -2), pen);
            context.DrawLine(P(-ElementSize.X/2, 2), P(d1, 2), pen);
            context.DrawLine(P(d2, 0), P(ElementSize.X/2, 0), pen);
        }


        protected void DrawAndSymbol(IDrawingContext context, Drawing.Pen pen)
        {
            // Builds a closed, filled path: a flat back at x=-4, straight sides to x=0, then two
            // cubic Béziers that round the front to a point at (4,0).
            var geometry = new DrawingPathGeometry(P(-4, -4), true, true);
            geometry.AddLine(P(-4, 4));
            geometry.AddLine(P(0, 4));
            geometry.AddCubicBezier(P(2, 4), P(4, 2), P(4, 0));
            geometry.AddCubicBezier(P(4, -2), P(2, -4), P(0, -4));
            context.DrawGeometry(geometry, Fill, pen);
        }

        protected void DrawOrSymbol(IDrawingContext context, Drawing.Pen pen)
        {
            // The back is a cubic from (-6,-4) to (-6,4) with both controls at x=-4, so it bows
            // inward to about x=-5 at y=±2 and x=-4.5 on the axis. The sides then run to x=-2 and
            // curve to the tip at (4,0).
            var geometry = new DrawingPathGeometry(P(-6, -4), true, true);
            geometry.AddCubicBezier(P(-4, -2), P(-4, 2), P(-6, 4));
            geometry.AddLine(P(-2, 4));
            geometry.AddCubicBezier(P(-2, 4), P(2, 4), P(4, 0));
            geometry.AddCubicBezier(P(2, -4), P(-2, -4), P(-2, -4));
           
            context.DrawGeometry(geometry, Fill, pen);
        }

        protected void DrawXorLine(IDrawingContext context, Drawing.Pen pen)
        {
            // Repeats the OR back curve shifted one unit left (endpoints at x=-7, controls at
            // x=-5) as an open path, giving the separate XOR line behind the body.
            var geometry = new DrawingPathGeometry(P(-7, -4), false, false);
            geometry.AddCubicBezier(P(-5, -2), P(-5, 2), P(-7, 4));
            context.DrawGeometry(geometry, Fill, pen);
        }
    }

    [StoredClass("Circuits.LogicGateAND")]
    public class LogicGateAND : LogicGateBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            DrawAndSymbol(context, pen);
            // The AND body's back is flat at x=-4 and its tip is at x=4, so the leads stop exactly
            // there.
            DrawPins(context, pen, -4, 4);
        }
    }

    [StoredClass("Circuits.LogicGateOR")]
    public class LogicGateOR : LogicGateBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            DrawOrSymbol(context, pen);
            // The input leads stop at x=-5, which is where the inward-bowed OR back crosses the
            // input heights y=±2.
            DrawPins(context, pen, -5, 4);
        }
    }

    [StoredClass("Circuits.LogicGateXOR")]
    public class LogicGateXOR : LogicGateBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            DrawOrSymbol(context, pen);
            // The input leads still stop at x=-5, so they run across the extra line, which lies
            // near x=-6 at y=±2.
            DrawXorLine(context, pen);
            DrawPins(context, pen, -5, 4);
        }
    }

    [StoredClass("Circuits.LogicGateNAND")]
    public class LogicGateNAND : LogicGateBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            DrawAndSymbol(context, pen);
            // The inversion circle sits at the tip, so the output lead starts at x=6 instead of
            // x=4.
            context.DrawEllipse(P(4, -1), new Vector2D(2, 2)*SizeStep, Fill, pen);
            DrawPins(context, pen, -4, 6);
        }
    }

    [StoredClass("Circuits.LogicGateNOR")]
    public class LogicGateNOR : LogicGateBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            DrawOrSymbol(context, pen);
            context.DrawEllipse(P(4, -1), new Vector2D(2, 2)*SizeStep, Fill, pen);
            DrawPins(context, pen, -5, 6);
        }
    }

    [StoredClass("Circuits.LogicGateNXOR")]
    public class LogicGateNXOR : LogicGateBase
    {
        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            DrawOrSymbol(context, pen);
            DrawXorLine(context, pen);
            context.DrawEllipse(P(4, -1), new Vector2D(2, 2)*SizeStep, Fill, pen);
            DrawPins(context, pen, -5, 6);
        }
    }

    [StoredClass("Circuits.LogicGateNOT")]
    public class LogicGateNOT : CircuitLinearElement
    {
        protected override Vector2D ElementSize
        {
            get { return new Vector2D(16, 8); }
        }

        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            // The triangle runs from its back edge at x=-4 to the tip at (4,0), and the circle and
            // leads are drawn on the axis at y=0.
            context.DrawPolygon(new[] { P(-4, 4), P(-4, -4), P(4, 0) }, Fill, pen);
            context.DrawEllipse(P(4, -1), new Vector2D(2, 2)*SizeStep, Fill, pen);
            context.DrawLine(P(-ElementSize.X/2, 0), P(-4, 0), pen);
            context.DrawLine(P(6, 0), P(ElementSize.X/2, 0), pen);
        }
    }
}
