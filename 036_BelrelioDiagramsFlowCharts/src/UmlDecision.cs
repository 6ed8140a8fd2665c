/*
 * Draws the UML decision figure as a diamond whose vertices are the midpoints of the bounding
 * box's edges; for Size (80, 40) they are (40, 0), (0, 20), (40, 40) and (80, 20).
 */
using Belrelio.Diagrams.Drawing;
using Belrelio.Diagrams.Models;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Фигура "Ветвление" языка UML.
    /// </summary>
    [StoredClass("Uml.Decision")]
    public class UmlDecision : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context, new[] {Size.MultiplyComponents(0.5, 0),
                                Size.MultiplyComponents(0, 0.5),
                                Size.MultiplyComponents(0.5, 1),
                                Size.MultiplyComponents(1, 0.5)});
        }
    }
}
