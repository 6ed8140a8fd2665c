/*
 * Text block drawn as a rectangle over its full size with corner radius 10, so its corners are
 * rounded.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.Activity.
    /// </summary>
    [StoredClass("Uml.Activity")]
    public class UmlActivity : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, 10);
        }
    }
}
