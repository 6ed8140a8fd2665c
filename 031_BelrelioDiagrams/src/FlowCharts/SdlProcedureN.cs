using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an SDL procedure in a flow chart.
    /// </summary>
    [StoredClass("Sdl.ProcedureN")]
    public class SdlProcedureN : SdlProcedureBase
    {
        /// <summary>
        /// Draws the content of the SDL procedure N.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            base.DrawContent(context);
            // This adds a diagonal from the top of the right inner vertical (5/6 of the width) to
            // the bottom-right corner.
            this.DrawLine(context, GetPoint(false, true), GetPoint2(false, false));
        }
    }
}
