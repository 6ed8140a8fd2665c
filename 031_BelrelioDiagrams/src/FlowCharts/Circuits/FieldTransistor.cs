/*
 * Draws a field-effect transistor on a 16 by 16 element, with the gate lead at the left and the
 * two channel leads leaving the top and bottom edges. Which way the arrow on the gate lead points
 * depends on IsPNP, and ShowEnvelope decides whether an envelope is drawn first.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.FieldTransistor")]
public class FieldTransistor : TransistorBase
{
    #region Port Names

    protected const string aPortName = "a";
    protected const string bPortName = "b";
    protected const string cPortName = "c";

    #endregion

    /// <summary>
    /// Port a sits on the left edge at (-8, 0). Ports b and c sit at x = 2 on the top and bottom
    /// edges (y = ±8), where the channel lines drawn below end.
    /// </summary>
    protected override void RegisterPorts()
    {
        int x = 2;
        base.RegisterPorts();
        RegisterPort(aPortName, new Vector2D(-8, 0), 180);
        RegisterPort(bPortName, new Vector2D((double)x, -8), 270);
        RegisterPort(cPortName, new Vector2D((double)x, 8), 90);
    }
    
    protected override Vector2D ElementSize => new(16, 16);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        if (ShowEnvelope)
            DrawEnvelope(context, 5, pen, Fill);
        
        // The gate bar runs at x = 0. The two stubs reach the channel at x = 2, which then runs
        // out to y = ±8.
        context.DrawLine(P(0, 3), P(0, -3), pen);
        context.DrawLine(P(0, 2), P(2, 2), pen);
        context.DrawLine(P(0, -2), P(2, -2), pen);
        context.DrawLine(P(2, 2), P(2, 8), pen);
        context.DrawLine(P(2, -2), P(2, -8), pen);
        context.DrawLine(P(-8, 0), P(0, 0), pen);
        // The arrow covers the lead between x = -4 and 0. It points toward the gate for non-PNP
        // and away from it for PNP.
        if (IsPNP)
            DrawArrow(context, P(0, 0), P(-4, 0), pen, 3, Math.PI *0.1);
        else
            DrawArrow(context, P(-4, 0), P(0, 0), pen, 3, Math.PI *0.1);
    }
}
