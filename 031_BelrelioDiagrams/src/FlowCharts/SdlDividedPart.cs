using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a part of an SDL (Specification and Description Language) divided flowchart.
    /// </summary>
    [StoredClass("Sdl.DividedPart")]
    public class SdlDividedPart : ScalableCompositeBlockPart
    {
        /// <summary>
        /// Draws the content of the SdlDividedPart.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            Rectangle2D bounds = this.Bounds;

            // This paints only the fill. The pen is transparent, so the outline comes from the
            // polyline below and is drawn over the fill.
            context.DrawRectangle(bounds.Location, bounds.Size, 0.0, this.Fill, Pen.Transparent);

            // The four corners are listed clockwise from the top-left. Closing the polyline draws
            // the left edge as well.
            this.DrawClosedPolyLine(context, new Vector2D[]
            {
                bounds.TopLeft, bounds.TopRight, bounds.BottomRight, bounds.BottomLeft
            });
        }
    }
}
