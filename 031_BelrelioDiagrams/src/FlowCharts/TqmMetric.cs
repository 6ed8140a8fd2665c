using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a metric flow chart element in a TQM system.
    /// </summary>
    [StoredClass("Tqm.Metric")]
    public class TqmMetric : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the metric flow chart element.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The metric is a plain rectangle over the whole Size.
            this.DrawRectangle(context, Vector2D.Empty, Size);
        }
    }
}
