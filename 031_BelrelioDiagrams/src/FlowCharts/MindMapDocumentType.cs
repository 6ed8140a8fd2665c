/*
 * Hierarchical document type for mind maps; it connects ports with a new org chart strategy and
 * uses toolbox group MindMap.
 */
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.MindMapDocumentType")]
	public class MindMapDocumentType : HierarchicalDocumentTypeBase
	{
		public override IPortConnectionStrategy GetPortConnectionStrategy() => new OrgChartPortConnectionStrategy();

		public override string DefaultToolboxGroupName => "MindMap";
	}
}
