using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a procedure in the SDL (Specification and Description Language) diagram.
    /// </summary>
    [StoredClass("Sdl.Procedure")]
    public class SdlProcedure : SdlProcedureBase
    {
    }
}
