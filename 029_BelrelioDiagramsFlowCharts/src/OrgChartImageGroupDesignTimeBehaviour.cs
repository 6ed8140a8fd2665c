/*
 * Forbids copying or deleting any child of an org chart image group on its own. Both checks return
 * false for every group, regardless of its state.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a design time behaviour for OrgChartImageGroup.
    /// </summary>
    [DesignTimeBehaviour(typeof(OrgChartImageGroup))]
    public class OrgChartImageGroupDesignTimeBehaviour : DesignTimeBehaviour<OrgChartImageGroup>
    {
        public override bool CanChildBeCopied(OrgChartImageGroup element)
        {
            return false;
        }

        public override bool CanChildBeDeleted(OrgChartImageGroup element)
        {
            return false;
        }
    }
}
