/*
 * Stores SDL procedure shapes, with drawing inherited unchanged from SdlProcedureBase.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Sdl.Procedure")]
    public class SdlProcedure: SdlProcedureBase
    {
    }
}
