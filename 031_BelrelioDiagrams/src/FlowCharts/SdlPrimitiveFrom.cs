using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a primitive from an SDL flowchart.
    /// </summary>
    [StoredClass("Sdl.PrimitiveFrom")]
    public class SdlPrimitiveFrom : SdlMessageFrom
    {
        /// <summary>
        /// Draws the content of the SDL primitive.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This draws the message outline first, then adds a vertical bar at 1/6 of the width.
            // For a width of 120, the bar is at x = 20.
            base.DrawContent(context);

            this.DrawLine(context, Size.MultiplyComponents(1.0 / 6.0, 0.0), Size.MultiplyComponents(1.0 / 6.0, 1.0));
        }
    }
}
