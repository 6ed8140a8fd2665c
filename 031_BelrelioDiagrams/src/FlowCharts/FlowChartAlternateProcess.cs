/*
 * Draws a rectangle with a fixed corner radius of 5 (Displacement) and uses an 8-unit text margin;
 * neither value changes with Size.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("FlowCharts.AlternateProcess")]
    public class FlowChartAlternateProcess : TextBlockBase
    {
        protected double Displacement => 5;

        public override Margins DefaultTextMargins => new Margins(8);

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, Displacement);
        }
    }
}
