/*
 * Draws a potentiometer: the resistor body with an extra wiper port at (0, -6) facing up, and an
 * arrow from that port down to the body's top edge at y = -2.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.Potentiometer")]
public class Potentiometer : ResistorBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        base.DrawElement(context, pen);
        DrawArrow(context, P(0, -6), P(0, -2), pen, 3, Math.PI *0.1);
    }

    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        RegisterPort(out2PortName, new Vector2D(0, -6), 270);
    }
}
