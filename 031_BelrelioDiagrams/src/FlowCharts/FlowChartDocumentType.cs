/*
 * Flow document type whose default toolbox group is named FlowCharts.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.FlowChartDocumentType")]
	public class FlowChartDocumentType : FlowDocumentTypeBase
	{
		public override string DefaultToolboxGroupName => "FlowCharts";
	}
}
