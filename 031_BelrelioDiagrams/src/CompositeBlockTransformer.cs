/*
 * Maps a composite block's location, size and rotation to logical bounds and back. Affine
 * transforms are applied by round-tripping through those bounds.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(CompositeBlock))]
    public class CompositeBlockTransformer : Transformer<CompositeBlock>
    {
        public override LogicalBounds GetLogicalBounds() => new LogicalBounds(Element.Location, Element.Size, Element.Rotation);

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // Normalized to positive bounds before any of the three properties is written.
            newLogicalBounds = newLogicalBounds.GetPositiveLogicalBounds();

            Element.Location = newLogicalBounds.Location;
            Element.Size = newLogicalBounds.Size;
            Element.Rotation = newLogicalBounds.Rotation;
        }

        /// <summary>
        /// Transform the current bounds, then write them back through SetLogicalBounds so
        /// normalization applies.
        /// </summary>
        public override void ApplyAffineTransform(AffineTransform transform) => SetLogicalBounds(GetLogicalBounds().ApplyAffineTransform(transform));
    }
}
