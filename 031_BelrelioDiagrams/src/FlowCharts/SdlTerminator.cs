using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a terminator in an SDL flowchart.
    /// </summary>
    [StoredClass("Sdl.Terminator")]
    public class SdlTerminator : FlowChartTerminator
    {
    }
}
