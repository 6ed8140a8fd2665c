using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a decision to be presented (with hexagon).
    /// </summary>
    [StoredClass("Sdl.Decision1")]
    public class SdlDecision1 : FlowChartPreparation
    {
    }
}
