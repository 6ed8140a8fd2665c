using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an on-page reference in a flow chart.
    /// </summary>
    [StoredClass("Tqm.OnPageReference")]
    public class TqmOnPageReference : FlowChartOnPageReference
    {
    }
}
