using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Tqm.Metric")]
    public class TqmMetric : TextBlockBase
    {
        /// <summary>
        /// Plain rectangle drawn with a zero final argument to DrawRectangle, unlike the default
        /// used by other shapes.
        /// </summary>
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, 0);
        }
    }
}
