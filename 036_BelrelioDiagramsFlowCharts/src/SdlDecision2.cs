using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a decision to be presented with rhombus.
    /// </summary>
    [StoredClass("Sdl.Decision2")]
    public class SdlDecision2 : FlowChartDecision
    {
    }
}
