using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Stored under its own key but adds no behaviour of its own.
    /// </summary>
    [StoredClass("Tqm.OnPageReference")]
    public class TqmOnPageReference : FlowChartOnPageReference
    {
    }
}
