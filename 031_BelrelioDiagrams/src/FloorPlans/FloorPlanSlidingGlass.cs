/*
 * Adds a sliding-glass mark to each flap drawn by the base class. Two chevrons point inward from
 * the flap ends, and a line joins their tips. Each chevron sits 10 units in from its end, or a
 * fifth of the width when that is smaller. Sign picks the side of the axis, so w and the midpoint
 * m flip with it.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans;

[StoredClass("FloorPlans.SlidingGlass")]
public class FloorPlanSlidingGlass : FloorPlanBypass
{
    protected double Displacement1 => Math.Min(10, AbsoluteWidth / 5);
    protected double Displacement2 => Math.Min(10, AbsoluteWidth / 5);

    /// <summary>
    /// Example: Width 48 gives displacements of 9.6, so l = left + 9.6, rm = l + 9.6, and r and lm
    /// mirror them from the right.
    /// </summary>
    protected override void DrawFlap(IDrawingContext context, double left, double right, int sign)
    {
        base.DrawFlap(context, left, right, sign);

        var l = left + Displacement1;
        var rm = l + Displacement2;

        var r = right - Displacement1;
        var lm = r - Displacement2;

        var w = sign * Side;
        var m = w / 2;

        this.DrawLine(context, GetPoint(l, 0), GetPoint(rm, m));
        this.DrawLine(context, GetPoint(l, w), GetPoint(rm, m));
        this.DrawLine(context, GetPoint(r, 0), GetPoint(lm, m));
        this.DrawLine(context, GetPoint(r, w), GetPoint(lm, m));
        this.DrawLine(context, GetPoint(rm, m), GetPoint(lm, m));
    }
}
