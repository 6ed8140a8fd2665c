/*
 * Text block drawn as an ellipse that fills its size, outlined with a dotted pen in the current
 * stroke and width, with round caps and joins.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.Collaboration.
    /// </summary>
    [StoredClass("Uml.Collaboration")]
    public class UmlCollaboration : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            context.DrawEllipse(Vector2D.Empty, Size, Fill, 
                new Pen(Stroke, StrokeWidth, LinePattern.Dot, 0, StrokeCap.Round, StrokeJoin.Round));
        }
    }
}
