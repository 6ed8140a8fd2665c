using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents the starting point in an SDL flowchart.
    /// </summary>
    [StoredClass("Sdl.Start")]
    public class SdlStart : SdlStartBase
    {
    }
}
