/*
 * Draws a conditional event as an ellipse filling the whole bounds, so it stretches with Size.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FaultTree
{
    [Serialization.StoredClass("FaultTree.ConditionalEvent")]
    public class FaultTreeConditionalEvent : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawEllipse(context, Vector2D.Empty, Size);
        }
    }
}
