/*
 * Maps a composite block's location, size and rotation to logical bounds and back. A transform is
 * applied by reading the current bounds, transforming them and writing the result through
 * SetLogicalBounds, which passes it through GetPositiveLogicalBounds first.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(CompositeBlock))]
    public class CompositeBlockTransformer : Transformer<CompositeBlock>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            return new LogicalBounds(Element.Location, Element.Size, Element.Rotation);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            newLogicalBounds = newLogicalBounds.GetPositiveLogicalBounds();
            Element.Location = newLogicalBounds.Location;
            Element.Size = newLogicalBounds.Size;
            Element.Rotation = newLogicalBounds.Rotation;
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            SetLogicalBounds(GetLogicalBounds().ApplyAffineTransform(transform));
        }
    }
}
