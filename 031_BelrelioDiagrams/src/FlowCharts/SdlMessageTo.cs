using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a message sent to an SDL system.
    /// </summary>
    [StoredClass("Sdl.MessageTo")]
    public class SdlMessageTo : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the SDL message.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The left side is a point at mid-height, and the slanted edges meet the top and
            // bottom at 1/6 of the width. For 120 x 60, the point is (0, 30) and the edges meet at
            // x = 20.
            this.DrawPolygon(context, new Vector2D[]
            {
                Size.MultiplyComponents(0.0, 0.5),
                Size.MultiplyComponents(1.0 / 6.0, 0.0),
                Size.MultiplyComponents(1.0, 0.0),
                Size,
                Size.MultiplyComponents(1.0/6.0, 1.0),
            });
        }
    }
}
