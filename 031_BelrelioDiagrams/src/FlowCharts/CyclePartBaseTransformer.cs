/*
 * Cycle parts report their Bounds as unrotated logical bounds. The set and transform operations
 * are empty, so requests to move, resize or transform a part on its own leave it unchanged.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Transformer(typeof(CyclePartBase))]
    public class CyclePartBaseTransformer : Transformer<CyclePartBase>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            return new LogicalBounds(Element.Bounds.Location,
                                     Element.Bounds.Size,
                                     0);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {

        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {

        }
    }
}
