using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a start for SDL-diagram.
    /// </summary>
    [StoredClass("Sdl.StartN")]
    public class SdlStartN : SdlStartBase
    {
        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            base.DrawContent(context);
            // Adds one extra line across the base start shape; the endpoints come from the base
            // class's point helpers.
            this.DrawLine(context, GetPoint(false, true), GetCurvePoint(false, false));
        }
    }
}
