using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

/// <summary>
/// Adds supply ports and leads to the operational amplifier, on the top edge (0, -10) and bottom
/// edge (0, 10).
/// </summary>
[StoredClass("Circuits.OperationalAmplifierWithSupply")]
public class OperationalAmplifierWithSupply : OperationalAmplifierBase
{
    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        RegisterPort(ins1PortName, new Vector2D(0, -ElementSize.Y / 2), 270);
        RegisterPort(ins2PortName, new Vector2D(0, ElementSize.Y / 2), 90);
    }

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        base.DrawElement(context, pen);
        // At x = 0 the triangle's sides from (-10, ±10) to (10, 0) lie at y = ±5, so each lead
        // ends on a side.
        context.DrawLine(P(0, -10), P(0, -5), pen);
        context.DrawLine(P(0, 10), P(0, 5), pen);
    }
}
