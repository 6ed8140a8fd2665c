/*
 * Lets any ChevronGroupPart be deleted at design time, because CanBeDeleted answers true
 * unconditionally.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[DesignTimeBehaviour(typeof(ChevronGroupPart))]
	public class ChevronGroupPartDesignTimeBehaviour : DesignTimeBehaviour<ChevronGroupPart>
    {
        public override bool CanBeDeleted(ChevronGroupPart element)
        {
			return true;
        }
    }
}
