/*
 * Draws an inductor as a row of TurnCount arcs, each 4 steps wide, between short leads, with an
 * optional diagonal arrow for a variable inductor. The width grows with TurnCount, so changing it
 * also moves the ports.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.Inductor")]
public class Inductor : CircuitLinearElement
{
    public static readonly AutomatedPropertyKey IsVariablePropertyKey = new();

    [AutomatedPropertyAttribute(DefaultValue = false, IsNotNull = true), UpdatesVisualsAttribute]
    public bool IsVariable
    {
        get => GetValue<bool>(IsVariablePropertyKey);
        set => SetValue(IsVariablePropertyKey, value);
    }

    public static readonly AutomatedPropertyKey TurnCountPropertyKey = new();

    [AutomatedPropertyAttribute(DefaultValue = 3, IsNotNull = true), UpdatesVisualsAttribute, UpdatesLayout]
    public int TurnCount
    {
        get => GetValue<int>(TurnCountPropertyKey);
        set => SetValue(TurnCountPropertyKey, value);
    }

    protected override void RegisterPorts()
    {
        // These ports are registered here without calling base.RegisterPorts. They are recomputed
        // from ElementSize, so they move to the new ends when TurnCount changes.
        RegisterPort(new PointPort(this, inPortName, () => P(new Vector2D(-ElementSize.X / 2, 0)), () => Rotation + 180, null, ConnectionPortType.Input, false));
        RegisterPort(new PointPort(this, outPortName, () => P(new Vector2D(ElementSize.X / 2, 0)), () => Rotation + 0, null, ConnectionPortType.Input, false));
    }

    /// <summary>
    /// For example, TurnCount 3 gives a width of 16 steps: 12 for the coil and 2 for each lead.
    /// </summary>
    protected override Vector2D ElementSize => new(4 * TurnCount + 4, 8);


    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        // ld is the coil's half-width and rd the lead end; 4·TurnCount is even, so the division is
        // exact. With TurnCount 3, ld is 6 and rd is 8, and the arcs end at x -2, 2 and 6.
        int ld = 4 * TurnCount / 2, rd = ld + 2;
        DrawingPathGeometry geometry = new(P(-rd, 0));
        geometry.AddLine(P(-ld, 0));
        // Each arc spans a 4-step chord with radii (2, 4)·SizeStep, and its axes are turned by
        // Rotation to match the rotated points.
        for (int i = 0; i < TurnCount; ++i)
            geometry.AddArc(new Vector2D(2, 4) * SizeStep, Rotation, true, DrawingSweepDirection.Clockwise, P(-ld + (i + 1) * 4, 0));
        geometry.AddLine(P(rd, 0));
        context.DrawGeometry(geometry, null, pen);
        if (IsVariable)
            DrawArrow(context, P(-6, 4), P(6, -8), pen);
    }
}
