/*
 * Registers the composite outline base for CompositeBlock, unchanged.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [ElementOutline(typeof(CompositeBlock))]
    public class CompositeBlockElementOutline : CompositeElementOutlineBase
    {
    }
}
