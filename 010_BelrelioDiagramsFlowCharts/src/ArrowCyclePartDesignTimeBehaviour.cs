/*
 * Limits where an ArrowCyclePart may be placed in the designer: CanBeChildOf accepts a parent only
 * when it is an ArrowCycle.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Design;
using Belrelio.Drawing.Connections.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    [DesignTimeBehaviour(typeof(ArrowCyclePart))]
    public class ArrowCyclePartDesignTimeBehaviour:DesignTimeBehaviour<ArrowCyclePart>
    {
        public override bool CanBeChildOf(ArrowCyclePart element, object parentElement)
        {
            return parentElement is ArrowCycle;
        }
    }
}
