using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a function to be displayed within EPC diagram.
    /// </summary>
    [StoredClass("Epc.Function")]
    public class EpcFunction : TextBlockBase
    {
        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The corner radius is a fixed 10 whatever the size, so very small shapes get
            // relatively rounder corners.
            this.DrawRectangle(context, Vector2D.Empty, Size, 10);
        }
    }
}
