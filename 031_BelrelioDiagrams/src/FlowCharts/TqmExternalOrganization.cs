using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an external organization in a flow chart.
    /// </summary>
    [StoredClass("Tqm.ExternalOrganization")]
    public class TqmExternalOrganization : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content of the TqmExternalOrganization shape.
        /// </summary>
        /// <param name="context">The drawing context to draw on.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This draws an outer square and then a second one passed Radius / 5. For a Radius of
            // 30, the second call gets 6.
            DrawFullSquare(context);
            DrawFullSquare(context, Radius / 5.0);
        }
    }
}
