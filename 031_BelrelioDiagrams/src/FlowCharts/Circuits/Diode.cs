/*
 * Diode symbols are drawn in three overridable steps: the lead line, the triangle and the bar at x
 * 2. Each variant replaces one step or adds arrows after all three. The 8×4 box puts the in and
 * out ports at x ±4, where the lead line ends.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

public abstract class DiodeBase : CircuitLinearElement
{
    protected override Vector2D ElementSize => new(8, 4);

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        DrawCon(context, pen);
        DrawSymbol(context, pen);
        DrawSlash(context, pen);
    }

    protected virtual void DrawSlash(IDrawingContext context, Pen pen)
    {
        context.DrawLine(P(2, -2), P(2, 2), pen);
    }

    protected virtual void DrawCon(IDrawingContext context, Pen pen)
    {
        context.DrawLine(P(-4, 0), P(4, 0), pen);
    }

    protected virtual void DrawSymbol(IDrawingContext context, Pen pen)
    {
        // The triangle's tip at (2, 0) touches the bar drawn at x 2.
        context.DrawPolygon(new Vector2D[] { P(-2, 2), P(-2, -2), P(2, 0) }, Fill, pen);
    }
}

[StoredClass("Circuits.Diode")]
public class Diode : DiodeBase { }

[StoredClass("Circuits.VaratorDiode")]
public class VaratorDiode : DiodeBase
{
    /// <summary>
    /// The lead is broken between x 2 and 3 to leave a gap between the two plates drawn at those
    /// positions.
    /// </summary>
    protected override void DrawCon(IDrawingContext context, Pen pen)
    {
        context.DrawLine(P(-4, 0), P(2, 0), pen);
        context.DrawLine(P(3, 0), P(4, 0), pen);
    }
    protected override void DrawSlash(IDrawingContext context, Pen pen)
    {
        context.DrawLine(P(2, -2), P(2, 2), pen);
        context.DrawLine(P(3, -2), P(3, 2), pen);
    }
}

[StoredClass("Circuits.ZenerDiode")]
public class ZenerDiode : DiodeBase
{
    protected override void DrawSlash(IDrawingContext context, Pen pen)
    {
        // The bar gets a short hook at its top end bending toward -x.
        context.DrawPolyline(new Vector2D[] { P(1, -2), P(2, -2), P(2, 2) }, pen);
    }
}

[StoredClass("Circuits.TunnelDiode")]
public class TunnelDiode : DiodeBase
{
    protected override void DrawSlash(IDrawingContext context, Pen pen)
    {
        context.DrawPolyline(new Vector2D[] { P(1, -2), P(2, -2), P(2, 2), P(1, 2) }, pen);
    }
}

[StoredClass("Circuits.SchottkyDiode")]
public class SchottkyDiode : DiodeBase
{
    protected override void DrawSlash(IDrawingContext context, Pen pen)
    {
        // Both bar ends are bent: the top toward -x and the bottom toward +x, each with a short
        // half-step tip.
        context.DrawPolyline(new Vector2D[] { P(1, -1.5), P(1, -2), P(2, -2), P(2, 2), P(3, 2), P(3, 1.5) }, pen);
    }
}

[StoredClass("Circuits.PhotoDiode")]
public class PhotoDiode : DiodeBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        base.DrawElement(context, pen);
        // PS is used, so the arrows keep canvas orientation when the diode is rotated. The arrows
        // point from (6, -6) toward the body; LED draws the same pair pointing away.
        DrawDArrow(context, PS(6, -6), PS(3, -3), SizeStep, pen);
    }
}

[StoredClass("Circuits.LED")]
public class LED : DiodeBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        base.DrawElement(context, pen);
        DrawDArrow(context, PS(3, -3), PS(6, -6), SizeStep, pen);
    }
}
