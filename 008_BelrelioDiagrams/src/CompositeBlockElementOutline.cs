/*
 * Registers the shared composite outline logic as the outline for composite blocks.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [ElementOutline(typeof(CompositeBlock))]
    public class CompositeBlockElementOutline : CompositeElementOutlineBase
    {
    }
}
