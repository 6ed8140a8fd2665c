/*
 * Lets every ChevronGroupPart be deleted in the designer by returning true from CanBeDeleted
 * unconditionally.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    [DesignTimeBehaviour(typeof(ChevronGroupPart))]
    public class ChevronGroupPartDesignTimeBehaviour:DesignTimeBehaviour<ChevronGroupPart>
    {
        public override bool CanBeDeleted(ChevronGroupPart element)
        {
            return true;
        }
    }
}
