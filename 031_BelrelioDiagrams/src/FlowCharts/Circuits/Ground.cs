/*
 * Ground symbols share a single "in" port at (0, -4) facing 270 degrees, the top of the 8×8 box
 * where each subclass starts its vertical stem down to y 1. The subclasses differ only in what
 * they draw at and below the horizontal bar at y 1.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

public abstract class Ground : CircuitElementBase
{
    protected const string inPortName = "in";

    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        // The offset is fixed rather than derived from ElementSize, so a subclass with a different
        // height must still start its stem at y -4 to meet the port.
        RegisterPort(inPortName, new Vector2D(0, -4), 270);
    }
}

[StoredClass("Circuits.EarthGround")]
public class EarthGround : Ground
{
    protected override Vector2D ElementSize => new(8, 8);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        context.DrawLine(P(0, -4), P(0, 1), pen);
        // Three bars of widths 8, 6 and 4 steps, stepping down by 1.5 each.
        context.DrawLine(P(-4, 1), P(4, 1), pen);
        context.DrawLine(P(-3, 2.5), P(3, 2.5), pen);
        context.DrawLine(P(-2, 4), P(2, 4), pen);
    }
}

[StoredClass("Circuits.ChassisGround")]
public class ChassisGround : Ground
{
    protected override Vector2D ElementSize => new(8, 8);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        context.DrawLine(P(0, -4), P(0, 1), pen);
        context.DrawLine(P(-4, 1), P(4, 1), pen);
        // Three parallel strokes start on the bar at x -2, 0 and 2 and slant down to the left by 3
        // steps.
        context.DrawLine(P(-2, 1), P(-5, 4), pen);
        context.DrawLine(P(0, 1), P(-3, 4), pen);
        context.DrawLine(P(2, 1), P(-1, 4), pen);
    }
}

[StoredClass("Circuits.SimpleGround")]
public class SimpleGround : Ground
{
    protected override Vector2D ElementSize => new(8, 8);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        context.DrawLine(P(0, -4), P(0, 1), pen);
        context.DrawLine(P(-4, 1), P(4, 1), pen);
    }
}
