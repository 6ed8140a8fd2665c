using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an off-page reference in an SDL flowchart.
    /// </summary>
    [StoredClass("Sdl.OffPageReference")]
    public class SdlOffPageReference : FlowChartOffPageReference
    {
    }
}
