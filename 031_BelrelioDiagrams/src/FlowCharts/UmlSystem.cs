/*
 * Draws the element as a single rectangle filling its box, with 10 passed as the extra
 * DrawRectangle argument.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.System")]
    public class UmlSystem : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            DrawingExtensions.DrawRectangle(this, context, Vector2D.Empty, Size, 10d);
        }
    }
}
