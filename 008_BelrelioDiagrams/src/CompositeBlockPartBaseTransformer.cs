/*
 * Reports a part's bounding box as unrotated logical bounds. Requests to set those bounds or apply
 * a transform are ignored, so a part is not moved or resized through this transformer.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(CompositeBlockPartBase))]
    public class CompositeBlockPartBaseTransformer : Transformer<CompositeBlockPartBase>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            Rectangle2D bounds = Element.GetBoundingBox();
            return new LogicalBounds(bounds.Location, bounds.Size, 0);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
        }
    }
}
