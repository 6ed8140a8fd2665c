using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a message TO (with pentagon).
    /// </summary>
    [StoredClass("Sdl.MessageTo")]
    public class SdlMessageTo : TextBlockBase
    {
        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // Five points make a pentagon whose point faces left, with the slanted edges reaching
            // 1/6 of the width.
            this.DrawPolygon(context, Size.MultiplyComponents(0, 0.5), Size.MultiplyComponents(1 / 6.0, 0), Size.MultiplyComponents(1, 0), Size, Size.MultiplyComponents(1 / 6.0, 1));
        }
    }
}
