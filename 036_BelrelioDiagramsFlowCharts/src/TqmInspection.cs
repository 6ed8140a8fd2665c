using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM inspection..
    /// </summary>
    [StoredClass("Tqm.Inspection")]
    public class TqmInspection : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The square is filled solid black with a corner radius of 0.
            DrawFullSquare(context, FillPattern.Black, 0);
        }
    }
}
