/*
 * Reports a composite block part's bounds as its own bounds with zero rotation. Setting bounds and
 * applying affine transforms are no-ops, so resizing or moving the part on its own leaves it
 * unchanged.
 */
using System.Windows.Controls;
using System.Windows.Media;
using Belrelio.Diagrams;
using Belrelio;
using Belrelio.Drawing;
using Brush = System.Windows.Media.Brush;
using FrameworkElement = System.Windows.FrameworkElement;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(CompositeBlockPartBase))]
    public class CompositeBlockPartBaseTransformer : Transformer<CompositeBlockPartBase>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            Rectangle2D bounds = Element.Bounds;

            return new LogicalBounds(bounds.Location, 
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
