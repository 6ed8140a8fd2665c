/*
 * Draws a UML signal send as a pentagon pointing right. The top and bottom edges stop at 80% of
 * the width and meet at the middle of the right side, for example at (100, 25) for Size (100, 50).
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.SignalSend")]
    public class UmlSignalSend : TextBlockBase
    {
        protected double RelativeDisplacement => 0.20d;
        protected override void DrawContent(IDrawingContext context)
        {
            DrawingExtensions.DrawPolygon(this, context, new Vector2D[]
            {
                Vector2D.Empty,
                Size.MultiplyComponents((1d - RelativeDisplacement), 0d),
                Size.MultiplyComponents(1d, 0.5d),
                Size.MultiplyComponents((1d - RelativeDisplacement), 1d),
                Size.MultiplyComponents(0d, 1d)
            });
        }
    }
}
