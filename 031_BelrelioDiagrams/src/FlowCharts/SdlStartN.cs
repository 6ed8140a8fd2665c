using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents the start N symbol in an SDL diagram.
    /// </summary>
    [StoredClass("Sdl.StartN")]
    public class SdlStartN : SdlStartBase
    {
        /// <summary>
        /// Draws the content of the SDL start N symbol.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            base.DrawContent(context);
            // This diagonal runs from the top of the right inner vertical to the midpoint of the
            // bottom-right curve. It ends on the curve and not at the box corner.
            this.DrawLine(context, GetPoint(false, true), GetCurvePoint(false, false));
        }
    }
}
