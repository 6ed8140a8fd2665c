/*
 * Text block drawn as a diamond whose corners sit at the midpoints of the top, left, bottom and
 * right edges of its size.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.Decision class.
    /// </summary>
    [StoredClass("Uml.Decision")]
    public class UmlDecision : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context, new[] { Size.MultiplyComponents(0.5, 0), Size.MultiplyComponents(0, 0.5),
                Size.MultiplyComponents(0.5, 1), Size.MultiplyComponents(1, 0.5) });
        }
    }
}
