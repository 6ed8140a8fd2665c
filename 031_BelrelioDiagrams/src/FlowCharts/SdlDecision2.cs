/*
 * Reuses the flowchart decision shape unchanged, stored under an SDL key.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Sdl.Decision2")]
    public class SdlDecision2:FlowChartDecision
    {
    }
}
