using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an on-page reference in an SDL flowchart.
    /// </summary>
    [StoredClass("Sdl.OnPageReference")]
    public class SdlOnPageReference : FlowChartOnPageReference
    {
    }
}
