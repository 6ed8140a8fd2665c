/*
 * Draws a TQM system database as a full circle with a horizontal line through its center.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Tqm.SystemDataBase")]
    public class TqmSystemDataBase : SquareTextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            DrawFullCircle(context);
            // The line spans from Radius left of the center to Radius right of it.
            DrawingExtensions.DrawLine(this, context, Size / 2 - new Vector2D(Radius, 0), Size / 2 + new Vector2D(Radius, 0));
        }
    }
}
