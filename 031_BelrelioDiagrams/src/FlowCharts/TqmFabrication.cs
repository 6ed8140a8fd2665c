using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM fabrication in a flowchart.
    /// </summary>
    [StoredClass("Tqm.Fabrication")]
    public class TqmFabrication : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content of the TqmFabrication shape.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This is the same circle as the operation symbol, but filled black.
            DrawFullCircle(context, FillPattern.Black);
        }
    }
}
