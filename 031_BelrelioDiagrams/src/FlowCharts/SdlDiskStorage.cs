/*
 * Reuses the flowchart data shape unchanged, stored under an SDL key.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Sdl.DiskStorage")]
    public class SdlDiskStorage:FlowChartDataBase
    {
    }
}
