/*
 * One compartment of a UML class box. It draws the geometry from GetRoundBorderGeometry(true),
 * filled with Fill and stroked with the block's pen.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.ClassPart")]
    public class UmlClassPart : ScalableCompositeBlockPart
    {
        protected override void DrawContent(IDrawingContext context)
        {
            context.DrawGeometry(GetRoundBorderGeometry(true), Fill, this.GetPen());
        }
    }
}
