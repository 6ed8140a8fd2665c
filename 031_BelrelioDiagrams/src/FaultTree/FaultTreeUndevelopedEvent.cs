/*
 * Draws an undeveloped event as a diamond through the edge midpoints, so 80×60 gives (40,0),
 * (0,30), (40,60) and (80,30).
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FaultTree
{
    [Serialization.StoredClass("FaultTree.UndevelopedEvent")]
    public class FaultTreeUndevelopedEvent : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context,
                Size.MultiplyComponents(0.5, 0),
                Size.MultiplyComponents(0, 0.5),
                Size.MultiplyComponents(0.5, 1),
                Size.MultiplyComponents(1, 0.5));
        }
    }
}
