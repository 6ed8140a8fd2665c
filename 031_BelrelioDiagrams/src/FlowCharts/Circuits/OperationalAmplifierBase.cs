/*
 * Draws an operational amplifier on a 24 by 20 element, with two inputs on the left and an output
 * on the right. The names for the supply ports are defined here, but they are registered only by a
 * subclass that calls this RegisterPorts first.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

public abstract class OperationalAmplifierBase : CircuitElementBase
{
    #region Port Names

    protected const string in1PortName = "in1";
    protected const string in2PortName = "in2";
    protected const string outPortName = "out";
    protected const string ins1PortName = "ins1";
    protected const string ins2PortName = "ins2";

    #endregion

    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        // in1 is the lower input, at (-12, 6), and sits next to the minus sign. in2 is the upper
        // input, at (-12, -6), and sits next to the plus sign.
        RegisterPort(in1PortName, new Vector2D(-ElementSize.X / 2, 6), 180);
        RegisterPort(in2PortName, new Vector2D(-ElementSize.X / 2, -6), 180);
        RegisterPort(outPortName, new Vector2D(ElementSize.X / 2, 0), 0);
    }

    protected override Vector2D ElementSize => new(24, 20);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        context.DrawLine(P(-12,-6), P(-10,-6), pen);
        context.DrawLine(P(-12,6), P(-10,6), pen);
        context.DrawLine(P(12,0), P(10,0), pen);
        // The triangle's back is at x = -10 and its tip at (10, 0). The short leads bridge the two
        // units to the edges at x = ±12.
        context.DrawPolygon(new Vector2D[] { P(-10, 10), P(-10, -10), P(10, 0) }, Fill, pen);
        DrawPlus(context, P(-7, -6), pen);
        DrawMinus(context, P(-7, 6), pen);
    }
}
