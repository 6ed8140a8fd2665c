using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Tqm.ExternalProcess")]
    public class TqmExternalProcess : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            // Diamond touching the midpoints of the edges, with an inner square at the quarter
            // points inside it.
            this.DrawPolygon(context, new[]
                {
                    Size.MultiplyComponents(0, 0.5),
                    Size.MultiplyComponents(0.5, 0),
                    Size.MultiplyComponents(1, 0.5),
                    Size.MultiplyComponents(0.5, 1),
                });
            this.DrawPolygon(context, new[]
                {
                    Size.MultiplyComponents(0.25, 0.25),
                    Size.MultiplyComponents(0.25, 0.75),
                    Size.MultiplyComponents(0.75, 0.75),
                    Size.MultiplyComponents(0.75, 0.25),
                });
        }
    }
}
