/*
 * Builds a TQM two-part metric: a composite block holding two parts with Portion 1 and Portion 3,
 * both using the given style.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Tqm.TwoPartMetric")]
    public class TqmTwoPartMetric : RectangleCompositeBlock
    {
        public static TqmTwoPartMetric BuildTqmTwoPartMetric(Vector2D size, string styleName)
        {
            var twoPartMetric = new TqmTwoPartMetric {Size = size};
            twoPartMetric.Elements.Add(new TqmTwoPartMetricPart {Portion = 1, StyleName = styleName});
            twoPartMetric.Elements.Add(new TqmTwoPartMetricPart {Portion = 3, StyleName = styleName});
            // Layout runs only after both parts are added, so the composite sizes them together.
            twoPartMetric.OnLayout();
            return twoPartMetric;
        }
    }
}
