/*
 * Draws a TQM operation as a full circle, using the inherited DrawFullCircle.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Tqm.Operation")]
    public class TqmOperation : SquareTextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            DrawFullCircle(context);
        }
    }
}
