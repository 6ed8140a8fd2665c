using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an external process in the TQM (Total Quality Management) flowchart.
    /// </summary>
    [StoredClass("Tqm.ExternalProcess")]
    public class TqmExternalProcess : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the external process.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This draws an outer diamond through the edge midpoints, then an inner square through
            // the quarter points. For 100 x 100, the square spans 25 to 75.
            this.DrawPolygon(context, new Vector2D[]
            {
                Size.MultiplyComponents(0.0, 0.5),
                Size.MultiplyComponents(0.5, 0.0),
                Size.MultiplyComponents(1.0, 0.5),
                Size.MultiplyComponents(0.5, 1.0),
            });
            this.DrawPolygon(context, new Vector2D[]
            {
                Size.MultiplyComponents(0.25, 0.25),
                Size.MultiplyComponents(0.25, 0.75),
                Size.MultiplyComponents(0.75, 0.75),
                Size.MultiplyComponents(0.75, 0.25),
            });
        }
    }
}
