/*
 * Draws a flow-chart process step as one rectangle covering the element's full Size from its local
 * origin.
 */
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("FlowCharts.Process")]
    public class FlowChartProcess : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size);
        }
    }
}
