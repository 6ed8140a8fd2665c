/*
 * Document type whose only change is the default toolbox group name, the fixed string
 * "FlowCharts".
 */
namespace Belrelio.Diagrams.FlowCharts
{
    using Belrelio.Serialization;

    [StoredClass("FlowCharts.FlowChartDocumentType")]
    public class FlowChartDocumentType
        : FlowDocumentTypeBase
    {
        public override string DefaultToolboxGroupName
        {
            get { return "FlowCharts"; }
        }
    }
}
