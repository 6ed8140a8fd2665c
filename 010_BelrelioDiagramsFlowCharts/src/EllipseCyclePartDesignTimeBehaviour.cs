/*
 * Limits where an EllipseCyclePart may be placed in the designer: CanBeChildOf accepts a parent
 * only when it is an EllipseCycle.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Design;
using Belrelio.Drawing.Connections.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    [DesignTimeBehaviour(typeof(EllipseCyclePart))]
    public class EllipseCyclePartDesignTimeBehaviour : DesignTimeBehaviour<EllipseCyclePart>
    {
        public override bool CanBeChildOf(EllipseCyclePart element, object parentElement)
        {
            return parentElement is EllipseCycle;
        }
    }
}
