/*
 * Draws a switch on a 12 by 4 linear element, with the blade drawn either closed (IsOn) or open,
 * and an optional push button (ShowButton). Both settings default to false and trigger a redraw.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.Switch")]
public class Switch : CircuitLinearElement
{
    public static readonly AutomatedPropertyKey IsOnPropertyKey = new ();
    public static readonly AutomatedPropertyKey ShowButtonPropertyKey = new ();
    
    [AutomatedProperty(DefaultValue = false, IsNotNull = true), UpdatesVisuals]
    public bool IsOn
    {
        get => (bool)GetValue(IsOnPropertyKey);
        set => SetValue(IsOnPropertyKey, value);
    }
    
    [AutomatedProperty(DefaultValue = false, IsNotNull = true), UpdatesVisuals]
    public bool ShowButton
    {
        get => (bool)GetValue(ShowButtonPropertyKey);
        set => SetValue(ShowButtonPropertyKey, value);
    }
    
    protected override Vector2D ElementSize => new(12, 4);

    /// <summary>
    /// f is the direction the button rises in. Two stems at x ± 1 run from pos.Y to pos.Y - 3f, and
    /// a wider cap at x ± 2 spans from pos.Y - 3f to pos.Y - 4f, closed by a crossbar.
    /// </summary>
    private void DrawPushButton(IDrawingContext context, Pen pen, Vector2D pos, double f)
    {
        context.DrawLine(P(pos.X-1, pos.Y), P(pos.X-1, pos.Y-f*3), pen);
        context.DrawLine(P(pos.X+1, pos.Y), P(pos.X+1, pos.Y-f*3), pen);
        context.DrawLine(P(pos.X-2, pos.Y-f*3), P(pos.X-2, pos.Y-f*4), pen);
        context.DrawLine(P(pos.X+2, pos.Y-f*3), P(pos.X+2, pos.Y-f*4), pen);
        context.DrawLine(P(pos.X-2, pos.Y-f*4), P(pos.X+2, pos.Y-f*4), pen);
    }
    
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        // With f = -1 (not flipped), the blade goes to negative y. FlipElement mirrors it to
        // positive y.
        int f = FlipElement ? 1 : -1;
        context.DrawLine(P(-6, 0), P(-4, 0), pen);
        if (IsOn)
        {
            // When closed, the blade runs past the contact to (5, 2f), and the contact post runs
            // from (4, 3f) down to the line. Unflipped, the button is drawn from (0, 0) with f =
            // -1, so its stems reach y = 3.
            context.DrawLine(P(-4, 0), P(5, 2*f), pen);
            context.DrawLine(P(4, 3*f), P(4, 0), pen);
            if(ShowButton)
                DrawPushButton(context, pen, new Vector2D(0, 0), f);
        }
        else
        {
            // When open, the blade ends at (4, 3f). Unflipped, the button starts at (0, -3) with
            // -f = 1, so its stems reach y = -6 and its cap reaches y = -7.
            context.DrawLine(P(-4, 0), P(4, 3*f), pen);
            if(ShowButton)
                DrawPushButton(context, pen, new Vector2D(0, 3*f), -f);
        }
        context.DrawLine(P(6, 0), P(4, 0), pen);
    }
}
