using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a header for a swimlane in a flowchart.
    /// </summary>
    [StoredClass("FlowCharts.SwimlaneHeader")]
    public class SwimlaneHeader : SwimlaneBase
    {
        /// <summary>
        /// Gets the bounding rectangle of the text in the swimlane header.
        /// </summary>
        public override Rectangle2D TextBounds => new Rectangle2D(Vector2D.Empty, Size);

        /// <summary>
        /// Draws the content of the SwimlaneHeader.
        /// </summary>
        /// <param name="context">The drawing context to draw on.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // Text bounds and the outline both cover the whole Size, because a header has no
            // separate body.
            Rectangle2D rectangle = new Rectangle2D(Vector2D.Empty, Size);

            // This fills with a transparent pen; the closed polyline below provides the border.
            context.DrawRectangle(Vector2D.Empty, Size, 0.0, Fill, Pen.Transparent);
            this.DrawClosedPolyLine(context, new Vector2D[]
            {
                rectangle.TopLeft, rectangle.TopRight, rectangle.BottomRight, rectangle.BottomLeft
            });
        }
    }
}
