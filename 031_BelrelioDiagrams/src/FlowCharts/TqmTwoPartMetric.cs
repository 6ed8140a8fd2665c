/*
 * Builds a rectangular composite block that holds two metric parts with one shared style, given
 * portions 1 and 3, and lays it out before returning it.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Tqm.TwoPartMetric
    /// </summary>
    [Belrelio.Serialization.StoredClass("Tqm.TwoPartMetric")]
    public class TqmTwoPartMetric : RectangleCompositeBlock
    {
        public static TqmTwoPartMetric BuildTqmTwoPartMetric(Vector2D size, string styleName)
        {
            TqmTwoPartMetric result = new TqmTwoPartMetric() { Size = size };
            result.Elements.Add(new TqmTwoPartMetricPart()
            {
                Portion = 1,
                StyleName = styleName
            });
            result.Elements.Add(new TqmTwoPartMetricPart()
            {
                Portion = 3,
                StyleName = styleName
            });
            // Layout runs only after both parts are in the list, so their placement reflects the
            // full part list and the given size.
            result.OnLayout();
            return result;
        }
    }
}
