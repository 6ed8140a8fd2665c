using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Tqm.Fabrication")]
    public class TqmFabrication : SquareTextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            // Full circle always filled black, whatever Fill is set to.
            this.DrawFullCircle(context, FillPattern.Black);
        }
    }
}
