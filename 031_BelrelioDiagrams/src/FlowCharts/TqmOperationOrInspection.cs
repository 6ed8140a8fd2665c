using Belrelio.Serialization;
using System.Runtime.CompilerServices;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an inspection point in a flowchart.
    /// </summary>
    [StoredClass("Tqm.OperationOrInspection")]
    public class TqmOperationOrInspection : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content of the TqmOperationOrInspection shape.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            DrawFullSquare(context);
            // The circle is drawn after the square so it shows on top.
            DrawFullCircle(context);
        }
    }
}
