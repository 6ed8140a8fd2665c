/*
 * Fixed-size header of a UML class composite; it fills the rounded border geometry with Fill and
 * outlines it with the element's pen.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.ClassHeader
    /// </summary>
    [StoredClass("Uml.ClassHeader")]
    public class UmlClassHeader : FixedSizeCompositeBlockPart
    {
        protected override void DrawContent(IDrawingContext context)
        {
            context.DrawGeometry(GetRoundBorderGeometry(true), Fill, this.GetPen());
        }
    }
}
