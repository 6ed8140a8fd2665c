using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a page-to-page reference in a TQM page-based flow chart.
    /// </summary>
    [StoredClass("Tqm.OffPageReference")]
    public class TqmOffPageReference : FlowChartOffPageReference
    {
    }
}
