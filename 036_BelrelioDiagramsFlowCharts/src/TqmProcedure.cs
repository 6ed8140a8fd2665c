/*
 * Draws a TQM procedure as a rectangle covering the element's full size, with two full-height
 * vertical lines making equal strips at each side.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM procedure.
    /// </summary>
    [StoredClass("Tqm.Procedure")]
    public class TqmProcedure : TextBlockBase
    {
        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, 0);
            // The lines sit at one sixth and five sixths of the width, so a width of 120 puts them
            // at x = 20 and x = 100.
            this.DrawLine(context, new Vector2D(Size.X / 6, 0), new Vector2D(Size.X / 6, Size.Y));
            this.DrawLine(context, new Vector2D(Size.X * 5 / 6, 0), new Vector2D(Size.X * 5 / 6, Size.Y));
        }
    }
}
