/*
 * Org-chart layout variant whose Layout and Sort overrides are empty, so it neither moves nodes
 * nor reorders children.
 */
namespace Belrelio.Drawing.Connections
{
    internal class CustomOrgChartLayoutAlgo : OrgChartLayoutAlgo
	{
        public override void Layout()
        {
        }

        public override void Sort(System.Collections.Generic.List<INode> children)
        {
        }
	}
}
