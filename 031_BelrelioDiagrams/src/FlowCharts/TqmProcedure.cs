using Belrelio.Serialization;
using System.Runtime.CompilerServices;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM procedure flowchart element.
    /// </summary>
    [StoredClass("Tqm.Procedure")]
    public class TqmProcedure : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the TqmProcedure shape.
        /// </summary>
        /// <param name="context">The drawing context to draw on.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The layout matches the SDL procedure: the dividers are at 1/6 and 5/6 of the width.
            this.DrawRectangle(context, Vector2D.Empty, Size);
            this.DrawLine(context, Size.MultiplyComponents(1.0 / 6.0, 0.0), Size.MultiplyComponents(1.0 / 6.0, 1.0));
            this.DrawLine(context, Size.MultiplyComponents(5.0 / 6.0, 0.0), Size.MultiplyComponents(5.0 / 6.0, 1.0));
        }
    }
}
