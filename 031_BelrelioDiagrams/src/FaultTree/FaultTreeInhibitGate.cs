/*
 * Draws an inhibit gate as a hexagon with points at the top and bottom centre and side vertices at
 * 1/6 and 5/6 of the height, so a shape 60 high has side vertices at y 10 and 50.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FaultTree
{
    [Serialization.StoredClass("FaultTree.InhibitGate")]
    public class FaultTreeInhibitGate : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context,
                Size.MultiplyComponents(0.5, 0),
                Size.MultiplyComponents(1, 1.0 / 6),
                Size.MultiplyComponents(1, 5.0 / 6),
                Size.MultiplyComponents(0.5, 1),
                Size.MultiplyComponents(0, 5.0 / 6),
                Size.MultiplyComponents(0, 1.0 / 6));
        }
    }
}
