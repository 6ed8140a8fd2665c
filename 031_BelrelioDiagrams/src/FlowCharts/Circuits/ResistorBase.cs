/*
 * Base for resistor symbols on a 12 by 4 linear element. UseIEEESymbol picks a zigzag (true) or a
 * rectangle (false, the default). Both have leads from the edges at x = ±6 to the body at ±5.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

public abstract class ResistorBase : CircuitLinearElement
{
    public static readonly AutomatedPropertyKey UseIEEESymbolPropertyKey = new ();
    
    [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
    public bool UseIEEESymbol
    {
        get => (bool)GetValue(UseIEEESymbolPropertyKey);
        set => SetValue(UseIEEESymbolPropertyKey, value);
    }

    protected override Vector2D ElementSize => new(12, 4);

    /// <summary>
    /// Builds steps + 2 points: the two ends at y = 0 and the peaks between them. Odd peaks sit at
    /// -width/2 and even peaks at +width/2. For -5..5, 6 steps and width 4, step = 10/6/2 ≈ 0.833,
    /// so the peaks fall at x ≈ -4.17, -2.5, -0.83, 0.83, 2.5, 4.17 with y = -2, 2, -2, 2, -2, 2.
    /// </summary>
    private void DrawRoll(IDrawingContext context, double start, double end, Pen pen, double width, int steps = 6)
    {
        double step = (end - start) / steps / 2;
        Vector2D[] p = new Vector2D[steps+2];
        p[0] = P(start, 0);
        for(int i = 1; i <= steps; i++)
            p[i] = P(start+step+step*2*(i-1), width/2*(1 - 2*(i % 2)));
        p[steps+1] = P(end, 0);
        context.DrawPolyline(p, pen);
    }
    
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        if (UseIEEESymbol)
            DrawRoll(context, -5, 5, pen, 4, 6);
        else
            context.DrawPolygon(new[]{P(-5, 2), P(5, 2), P(5, -2), P(-5, -2)}, Fill, pen);
        context.DrawLine(P(-6, 0), P(-5, 0), pen);
        context.DrawLine(P(6, 0), P(5, 0), pen);
    }
}
