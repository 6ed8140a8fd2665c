/*
 * Hierarchical document type for org charts; each strategy request returns a new
 * OrgChartPortConnectionStrategy, and the toolbox group is OrgChart.
 */
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.OrgChartDocumentType")]
	public class OrganizationalChartDocumentType : HierarchicalDocumentTypeBase
	{
		public override IPortConnectionStrategy GetPortConnectionStrategy() => new OrgChartPortConnectionStrategy();

		public override string DefaultToolboxGroupName => "OrgChart";
	}
}
