/*
 * Draws a rectangle over the full bounds with a fixed corner radius of 10 that does not scale with
 * Size.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("Epc.MainProcess")]
    public class EpcMainProcess : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, 10);
        }
    }
}
