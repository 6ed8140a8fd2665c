/*
 * Draws a decision diamond through the edge midpoints of the bounds, with a 10-unit text margin.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("FlowCharts.Decision")]
    public class FlowChartDecision : TextBlockBase
    {
        public override Margins DefaultTextMargins => new Margins(10);

        protected override void DrawContent(IDrawingContext context)
        {
            Vector2D[] vertices = { new Vector2D(Size.X / 2, 0), new Vector2D(Size.X, Size.Y / 2), new Vector2D(Size.X / 2, Size.Y), new Vector2D(0, Size.Y / 2) };
            this.DrawPolygon(context, vertices);
        }
    }
}
