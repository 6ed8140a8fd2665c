using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a decision node in the TQM (Total Quality Management) diagram.
    /// </summary>
    [StoredClass("Tqm.Decision")]
    public class TqmDecision : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the TQM decision.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The diamond is inscribed in the full Size. Multi-input and multi-output decisions
            // add an edge line on top of it.
            this.DrawDiamond(context, Vector2D.Empty, Size);
        }
    }
}
