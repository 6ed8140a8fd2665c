/*
 * Text block drawn as a plain rectangle with square corners over its whole size.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.ClassRectangle.
    /// </summary>
    [StoredClass("Uml.ClassRectangle")]
    public class UmlClassRectangle : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, 0);
        }
    }
}
