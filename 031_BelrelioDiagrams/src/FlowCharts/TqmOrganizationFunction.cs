using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an organization function flowchart element for the TQM system.
    /// </summary>
    [StoredClass("Tqm.OrganizationFunction")]
    public class TqmOrganizationFunction : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the TQM organization function flowchart.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // h is the band height, capped at half the width, a fifth of the height and 20. For
            // 200 x 60, h = 12.
            double h = MathUtilities.Min(Size.X / 2, Size.Y / 5, 20);
            // The same h is passed to the rectangle call, so the outline and the bands use one
            // value.
            this.DrawRectangle(context, Vector2D.Empty, Size, h);

            // These lines cut off a top band and a bottom band, each h tall.
            this.DrawLine(context, new Vector2D(0.0, h), new Vector2D(Size.X, h));
            this.DrawLine(context, new Vector2D(0.0, Size.Y - h), new Vector2D(Size.X, Size.Y - h));
        }
    }
}
