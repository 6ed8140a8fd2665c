/*
 * Reports a cycle part's current Bounds with zero rotation as its logical bounds. Both new logical
 * bounds and affine transforms are ignored, so this transformer never moves or resizes a part.
 */
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Transformer(typeof(CyclePartBase))]
    public class CyclePartBaseTransformer:Transformer<CyclePartBase>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            return new LogicalBounds(Element.Bounds.Location, Element.Bounds.Size, 0);
        }
        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
        }
        public override void ApplyAffineTransform(AffineTransform transform)
        {
        }
    }
}
