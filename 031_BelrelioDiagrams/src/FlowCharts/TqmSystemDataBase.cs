using Belrelio.Serialization;
using System.Runtime.CompilerServices;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a database system in a Total Quality Management (TQM) system.
    /// </summary>
    [StoredClass("Tqm.SystemDataBase")]
    public class TqmSystemDataBase : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content of the TqmSystemDataBase shape.
        /// </summary>
        /// <param name="context">The drawing context to draw on.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The horizontal diameter splits the circle into an upper half and a lower half.
            DrawFullCircle(context);
            // The line runs from the left end of the circle at the centre height to the right end,
            // a length of 2 × Radius.
            this.DrawLine(context, Size / 2.0 - new Vector2D(Radius, 0.0), Size / 2.0 + new Vector2D(Radius, 0.0));
        }
    }
}
