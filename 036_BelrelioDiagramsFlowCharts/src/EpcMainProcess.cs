/*
 * Draws the EPC main-process block as one rectangle from the origin over its full Size, passing 10
 * as the last DrawRectangle argument.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Epc.MainProcess")]
    public class EpcMainProcess : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle (context, Vector2D.Empty, Size, 10);
        }
    }
}
