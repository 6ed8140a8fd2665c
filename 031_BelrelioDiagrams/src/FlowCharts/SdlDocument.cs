using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an SDL document in a flow chart.
    /// </summary>
    [StoredClass("Sdl.Document")]
    public class SdlDocument : FlowChartDocument
    {
    }
}
