/*
 * Reports a part's bounding box as logical bounds and leaves the part unchanged on bound or
 * transform requests.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(CompositeBlockPartBase))]
    public class CompositeBlockPartBaseTransformer : Transformer<CompositeBlockPartBase>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            // Rotation is reported as 0 whatever the parent's rotation.
            var r = Element.GetBoundingBox();
            return new LogicalBounds(r.Location,r.Size, 0);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {

        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {

        }
    }
}
