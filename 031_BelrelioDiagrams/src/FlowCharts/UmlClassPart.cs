/*
 * Scalable section of a UML class composite, drawn like the header: the rounded border geometry
 * filled with Fill and outlined with the pen.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.ClassPart
    /// </summary>
    [StoredClass("Uml.ClassPart")]
    public class UmlClassPart: ScalableCompositeBlockPart
    {
        protected override void DrawContent(IDrawingContext context)
        {
            context.DrawGeometry(GetRoundBorderGeometry(true), Fill, this.GetPen());
        }
    }
}
