using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents the starting point of an SDL flowchart.
    /// </summary>
    [StoredClass("Sdl.StartX")]
    public class SdlStartX : SdlStartBase
    {
        /// <summary>
        /// Draws the content of the SDL start flowchart.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            base.DrawContent(context);

            // This crosses two diagonals through the left cap. Each joins one end of the left
            // inner vertical to the curve midpoint at the opposite left corner.
            this.DrawLine(context, GetPoint(true, true), GetCurvePoint(true, false));
            this.DrawLine(context, GetPoint(true, false), GetCurvePoint(true, true));
        }
    }
}
