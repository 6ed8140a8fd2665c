/*
 * Base for round meter symbols: a 10 by 8 linear element drawn as the small circle. Subclasses
 * draw a letter over it.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

public abstract class MeterBase : CircuitLinearElement
{
    protected override Vector2D ElementSize => new(10, 8);
    
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        DrawSmallCircle(context, pen, Fill);
    }
}
