using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM operation in a flow chart diagram.
    /// </summary>
    [StoredClass("Tqm.Operation")]
    public class TqmOperation : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content of the TQM operation.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This is a plain circle. The fabrication symbol is the same circle filled black.
            DrawFullCircle(context);
        }
    }
}
