using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM delay element in a FlowChart diagram.
    /// </summary>
    [StoredClass("Tqm.Delay")]
    public class TqmDelay : FlowChartDelay
    {
    }
}
