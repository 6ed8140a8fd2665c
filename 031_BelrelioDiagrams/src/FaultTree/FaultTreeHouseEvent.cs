/*
 * Draws a house event as a pentagon: a rectangle over the lower half topped by a roof that peaks
 * at the top centre, so 80×60 gives an apex at (40,0) and eaves at y 30.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FaultTree
{
    [Serialization.StoredClass("FaultTree.HouseEvent")]
    public class FaultTreeHouseEvent : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context,
                Size.MultiplyComponents(0.5, 0),
                Size.MultiplyComponents(1, 0.5),
                Size.MultiplyComponents(1, 1),
                Size.MultiplyComponents(0, 1),
                Size.MultiplyComponents(0, 0.5));
        }
    }
}
