/*
 * Draws a lamp as the small circle with leads, crossed by two diagonals. d = 4·cos(45°) ≈ 2.83
 * places each diagonal's ends on the radius-4 circle.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.Lamp")]
public class Lamp : CircuitLinearElement
{
    protected override Vector2D ElementSize => new(10, 8);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        DrawSmallCircle(context, pen, Fill);
        var d = 4 * Math.Cos(Math.PI / 4);
        context.DrawLine(P(d, d), P(-d, -d), pen);
        context.DrawLine(P(d, -d), P(-d, d), pen);
    }
}
