/*
 * Holds the shared pieces of two-input logic gates on a 16 by 8 element: the port layout, the pin
 * leads and the AND, OR and XOR outlines. Each gate subclass combines these pieces in DrawElement.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

public abstract class LogicGateBase : CircuitElementBase
{
    #region Port Names

    protected const string in1PortName = "in1";
    protected const string in2PortName = "in2";
    protected const string outPortName = "out";

    #endregion

    protected override Vector2D ElementSize => new(16, 8);

    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        // The edges are at x = ±8, so the inputs are at (-8, -2) and (-8, 2) facing left, and the
        // output is at (8, 0) facing right.
        RegisterPort(in1PortName, new Vector2D(-ElementSize.X / 2, -2), 180);
        RegisterPort(in2PortName, new Vector2D(-ElementSize.X / 2, 2), 180);
        RegisterPort(outPortName, new Vector2D(ElementSize.X / 2, 0), 0);
    }

    /// <summary>
    /// d1 is the x at which both input leads stop, and d2 is the x at which the output lead starts.
    /// A subclass picks them to meet its own outline or bubble.
    /// </summary>
    protected void DrawPins(IDrawingContext context, Pen pen, double d1, double d2)
    {
        context.DrawLine(P(-ElementSize.X / 2, -2), P(d1, -2), pen);
        context.DrawLine(P(-ElementSize.X / 2, 2), P(d1, 2), pen);
        context.DrawLine(P(d2, 0), P(ElementSize.X / 2, 0), pen);
    }

    protected void DrawAndSymbol(IDrawingContext context, Pen pen)
    {
        // The back edge runs straight at x = -4 from y = -4 to 4. Two cubic curves form the
        // rounded front, which meets x = 4 at y = 0.
        var g = new DrawingPathGeometry(P(-4, -4), true, true);
        g.AddLine(P(-4, 4));
        g.AddLine(P(0, 4));
        g.AddCubicBezier(P(2, 4), P(4, 2), P(4, 0));
        g.AddCubicBezier(P(4, -2), P(2, -4), P(0, -4));
        context.DrawGeometry(g, Fill, pen);
    }

    protected void DrawOrSymbol(IDrawingContext context, Pen pen)
    {
        // The back edge curves inward: at its midpoint x = 0.125(-6) + 0.375(-4) + 0.375(-4) +
        // 0.125(-6) = -4.5. This is why OR-based gates stop their input leads near x = -5. The
        // front curves meet at the tip (4, 0).
        var g = new DrawingPathGeometry(P(-6, -4), true, true);
        g.AddCubicBezier(P(-4, -2), P(-4 , 2), P(-6, 4));
        g.AddLine(P(-2, 4));
        g.AddCubicBezier(P(-2, 4), P(2, 4), P(4, 0));
        g.AddCubicBezier(P(2, -4), P(-2, -4), P(-2, -4));
        context.DrawGeometry(g, Fill, pen);
    }

    protected void DrawXorLine(IDrawingContext context, Pen pen)
    {
        // Uses the same curve as the OR back edge, moved one unit left to start at x = -7, as its
        // own path.
        var g = new DrawingPathGeometry(P(-7, -4), false, false);
        g.AddCubicBezier(P(-5, -2), P(-5, 2), P(-7, 4));
        context.DrawGeometry(g, Fill, pen);
    }
}
