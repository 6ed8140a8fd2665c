/*
 * Registers the shared composite outline behaviour for Cycle elements and adds nothing of its own.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [ElementOutline(typeof(Cycle))]
    public class CycleElementOutline:CompositeElementOutlineBase
    {
    }
}
