using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a save symbol in an SDL flowchart.
    /// </summary>
    [StoredClass("Sdl.Save")]
    public class SdlSave : FlowChartData
    {
    }
}
