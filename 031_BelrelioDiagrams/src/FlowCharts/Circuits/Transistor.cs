/*
 * Draws a bipolar transistor on a 12 by 12 element: a base lead from the left to a bar at x = -2,
 * and two slanted legs that turn vertical toward the top and bottom ports.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.Transistor")]
public class Transistor : TransistorBase
{
    #region Port Names

    protected const string aPortName = "a";
    protected const string bPortName = "b";
    protected const string cPortName = "c";

    #endregion

    protected override void RegisterPorts()
    {
        int x = 2;
        base.RegisterPorts();
        // Port a is at the left edge, (-6, 0). Ports b and c are at x = 2 on the edges y = ±6,
        // matching the leg x computed in DrawElement.
        RegisterPort(aPortName, new Vector2D(-6, 0), 180);
        RegisterPort(bPortName, new Vector2D((double)x, -6), 270);
        RegisterPort(cPortName, new Vector2D((double)x, 6), 90);
    }

    protected override Vector2D ElementSize => new(12, 12);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        if (ShowEnvelope)
            DrawEnvelope(context, 5, pen, Fill);
        // 5·sin gives y ≈ 2.0 and 5·cos gives x ≈ 4.58, so the points (2.0, ±4.58) lie on a
        // radius-5 circle, 0.58 units inside the edges. Here y is used as an x coordinate and x as
        // a y coordinate.
        var y = 5 * Math.Sin(0.41151685);
        var x = 5 * Math.Cos(0.41151685);
        // The sign is the opposite of Switch: when not flipped (f = 1), the plain leg rises to
        // (2.0, -4.58) and the arrowed leg falls to (2.0, 4.58).
        int f = FlipElement ? -1 : 1;
        context.DrawLine(P(-6, 0), P(-2, 0), pen);
        context.DrawLine(P(-2, -2), P(-2, 2), pen);
        context.DrawLine(P(-2, -f), P(y, -x*f), pen);
        context.DrawLine(P(y, -6), P(y, -x), pen);
        context.DrawLine(P(y, 6), P(y, x), pen);
        // The arrow lies on the leg from (-2, f) to (2.0, 4.58f). It points toward the bar for PNP
        // and away from it otherwise.
        if (IsPNP)
            DrawArrow(context, P(y, x*f), P(-2, f), pen, 3, Math.PI *0.1);
        else
            DrawArrow(context, P(-2, f), P(y, x*f), pen, 3, Math.PI *0.1);
    }
}
