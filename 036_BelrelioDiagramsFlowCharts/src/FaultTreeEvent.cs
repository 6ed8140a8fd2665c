using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("FaultTree.Event")]
    public class FaultTreeEvent : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            // Bare rectangle using DrawRectangle's default final argument.
            this.DrawRectangle(context, Vector2D.Empty, Size);
        }
    }
}
