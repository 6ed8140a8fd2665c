using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an SDL procedure in a flow chart.
    /// </summary>
    [StoredClass("Sdl.ProcedureX")]
    public class SdlProcedureX : SdlProcedureBase
    {
        /// <summary>
        /// Draws the content of the SDL procedure X.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            base.DrawContent(context);
            // The two diagonals cross inside the left side panel. Each runs from one end of the
            // left inner vertical to the opposite outer-left corner.
            this.DrawLine(context, GetPoint(true, true), GetPoint2(true, false));
            this.DrawLine(context, GetPoint(true, false), GetPoint2(true, true));
        }
    }
}
