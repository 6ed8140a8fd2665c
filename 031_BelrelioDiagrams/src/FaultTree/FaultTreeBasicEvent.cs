/*
 * Draws a basic event as a circle centred at Size / 2, with both semi-axes set to the inherited
 * Radius.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FaultTree
{
    [Serialization.StoredClass("FaultTree.BasicEvent")]
    public class FaultTreeBasicEvent : SquareTextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawEllipseByCenter(context, this.Size / 2.0, new Vector2D(Radius, Radius));
        }
    }
}
