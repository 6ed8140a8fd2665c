/*
 * Draws one section as a rounded border shape. It uses the parent's CornerRadius when the parent
 * supports corner rounding and 0 otherwise.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    [StoredClass("Diagrams.SectionedRectangleBlockPart")]
    public class SectionedRectangleBlockPart : ScalableCompositeBlockPart
    {
        protected override void DrawContent(IDrawingContext context)
        {
            double radius = (Parent as ISupportCornerRounding)?.CornerRadius ?? 0;
            context.DrawGeometry(GetRoundBorderGeometry(true, radius), Fill, GetPen());
        }
    }
}
