/*
 * Draws the UML collaboration figure as an ellipse over the whole Size, filled with Fill and
 * outlined by a dotted pen in Stroke at StrokeWidth.
 */
using Belrelio.Diagrams.Drawing;
using Belrelio.Diagrams.Models;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Фигура "Взаимодействие" языка UML.
    /// </summary>
    [StoredClass("Uml.Collaboration")]
    public class UmlCollaboration : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            context.DrawEllipse(Vector2D.Empty, Size, Fill, new Pen(Stroke, StrokeWidth, LinePattern.Dot));
        }
    }
}
