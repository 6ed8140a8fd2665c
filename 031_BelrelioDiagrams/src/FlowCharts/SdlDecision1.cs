/*
 * Reuses the flowchart preparation shape unchanged, stored under an SDL key.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Sdl.Decision1")]
    public class SdlDecision1:FlowChartPreparation
    {
    }
}
