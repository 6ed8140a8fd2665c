using Belrelio.Serialization;
using System;
using System.Runtime.CompilerServices;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM system function in a flowchart.
    /// </summary>
    [StoredClass("Tqm.SystemFunction")]
    public class TqmSystemFunction : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content of the TQM system function.
        /// </summary>
        /// <param name="context">The drawing context to draw on.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // Each chord joins the points at 60 and 120 degrees on one side of the circle. For a
            // Radius of 30, each chord is 30 long and sits about 26 from the centre.
            DrawFullCircle(context);
            this.DrawLine(context, Size / 2.0 + new Vector2D(Radius, 0.0).Rotate(Math.PI / 3.0), Size / 2.0 + new Vector2D(Radius, 0.0).Rotate(2 * Math.PI / 3.0));
            this.DrawLine(context, Size / 2.0 + new Vector2D(Radius, 0.0).Rotate(-Math.PI / 3.0), Size / 2.0 + new Vector2D(Radius, 0.0).Rotate(-2 * Math.PI / 3.0));
        }
    }
}
