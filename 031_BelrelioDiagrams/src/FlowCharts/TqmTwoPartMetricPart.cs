/*
 * A scalable composite-block part that draws only its plain border geometry; TqmTwoPartMetric
 * builds its two sections from this type.
 */
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Tqm.TwoPartMetricPart
    /// </summary>
    [StoredClass("Tqm.TwoPartMetricPart")]
    public class TqmTwoPartMetricPart : ScalableCompositeBlockPart
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawGeometry(context, GetBorderGeometry());
        }
    }
}
