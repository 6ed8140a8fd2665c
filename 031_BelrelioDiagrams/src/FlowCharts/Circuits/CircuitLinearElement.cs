/*
 * Gives two-terminal symbols an "in" port at the left edge facing 180 degrees and an "out" port at
 * the right edge facing 0, both computed from ElementSize so they follow each subclass's width.
 */
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

public abstract class CircuitLinearElement : CircuitElementBase
{
    protected const string inPortName = "in", outPortName = "out", out2PortName = "out2";

    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        RegisterPort(inPortName, new Vector2D(-ElementSize.X / 2, 0), 180);
        RegisterPort(outPortName, new Vector2D(ElementSize.X / 2, 0), 0);
    }
}
