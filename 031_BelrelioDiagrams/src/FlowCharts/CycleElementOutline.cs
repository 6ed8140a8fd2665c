/*
 * Registers a composite outline for cycles and adds no members of its own.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [ElementOutline(typeof(Cycle))]
    public class CycleElementOutline : CompositeElementOutlineBase
    {
    }
}
