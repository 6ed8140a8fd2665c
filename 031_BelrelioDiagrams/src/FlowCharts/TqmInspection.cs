using Belrelio.Serialization;
using System.Runtime.CompilerServices;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an inspection element in a flow chart.
    /// </summary>
    [StoredClass("Tqm.Inspection")]
    public class TqmInspection : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content of the TqmInspection shape.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This is a full square filled black, which sets it apart from the plain square of the
            // inspection measurement.
            DrawFullSquare(context, FillPattern.Black);
        }
    }
}
