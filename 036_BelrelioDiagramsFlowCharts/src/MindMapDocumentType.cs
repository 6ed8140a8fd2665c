/*
 * A hierarchical document type for mind maps. It uses the org-chart port connection strategy and
 * names "MindMap" as its default toolbox group.
 */
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Diagrams;
using Belrelio.Drawing.Connections;
using Belrelio.Resources;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("FlowCharts.MindMapDocumentType")]
    public class MindMapDocumentType : HierarchicalDocumentTypeBase
    {
        public override IPortConnectionStrategy GetPortConnectionStrategy()
        {
            // Each call creates a new strategy object.
            return new OrgChartPortConnectionStrategy();
        }

        public override string DefaultToolboxGroupName
        {
            get { return "MindMap"; }
        }
    }
}
