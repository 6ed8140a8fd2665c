using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Sdl.ProcedureX")]
    public class SdlProcedureX : SdlProcedureBase
    {
        /// <summary>
        /// Draws the base procedure first, then two crossing lines between the GetPoint and
        /// GetPoint2 positions.
        /// </summary>
        protected override void DrawContent(IDrawingContext context)
        {
            base.DrawContent(context);
            this.DrawLine(context, GetPoint(true, true), GetPoint2(true, false));
            this.DrawLine(context, GetPoint(true, false), GetPoint2(true, true));
        }
    }
}
