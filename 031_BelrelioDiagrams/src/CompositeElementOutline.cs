/*
 * Registers the composite-element outline for CompositeElement and inherits all its behaviour from
 * the base.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [ElementOutline(typeof(CompositeElement))]
    public class CompositeElementOutline : CompositeElementOutlineBase
    {
    }
}
