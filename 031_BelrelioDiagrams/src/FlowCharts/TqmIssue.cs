using Belrelio.Serialization;
using System.Runtime.CompilerServices;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an issue in the TQM (Total Quality Management) flowchart.
    /// </summary>
    [StoredClass("Tqm.Issue")]
    public class TqmIssue : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content of the TqmIssue object.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The fixed 10.0 is passed as an absolute value, so it does not scale with Radius.
            DrawFullSquare(context, 10.0);
        }
    }
}
