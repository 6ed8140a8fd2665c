using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM system support flowchart element.
    /// </summary>
    [StoredClass("Tqm.SystemSupport")]
    public class TqmSystemSupport : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content of the TQM system support flowchart element.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This is a plain circle inscribed in the square block.
            DrawFullCircle(context);
        }
    }
}
