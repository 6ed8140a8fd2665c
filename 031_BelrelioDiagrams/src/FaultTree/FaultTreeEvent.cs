/*
 * Draws a fault-tree event as a plain rectangle over the full bounds, with no corner radius.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FaultTree
{
    [Serialization.StoredClass("FaultTree.Event")]
    public class FaultTreeEvent : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size);
        }
    }
}
