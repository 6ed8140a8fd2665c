/*
 * Flow document type whose default toolbox group is named Networks.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.NetworkDiagramDocumentType")]
	public class NetworkDiagramDocumentType : FlowDocumentTypeBase
	{
		public override string DefaultToolboxGroupName => "Networks";
	}
}
