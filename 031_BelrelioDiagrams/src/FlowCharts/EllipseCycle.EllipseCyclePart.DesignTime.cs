/*
 * Restricts ellipse cycle parts so they are accepted only under an EllipseCycle parent.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [DesignTimeBehaviourAttribute(typeof(EllipseCyclePart))]
    public class EllipseCyclePartDesignTimeBehaviour : DesignTimeBehaviour<EllipseCyclePart>
    {
        public override bool CanBeChildOf(EllipseCyclePart element, object parentElement)
        {
            return parentElement is EllipseCycle;
        }
    }
}
