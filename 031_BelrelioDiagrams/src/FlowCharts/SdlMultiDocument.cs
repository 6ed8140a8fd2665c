using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a multi-document diagram for SDL flowcharts.
    /// </summary>
    [StoredClass("Sdl.MultiDocument")]
    public class SdlMultiDocument : FlowChartMultiDocument
    {
    }
}
