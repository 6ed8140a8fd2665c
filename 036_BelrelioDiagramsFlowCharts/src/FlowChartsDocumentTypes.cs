/*
 * Two document types that differ from their base only in the default toolbox group they report,
 * "Uml" or "Networks".
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.UmlDocumentType")]
	public class UmlDocumentType : FlowDocumentTypeBase
	{
		public override string DefaultToolboxGroupName
		{
			get { return "Uml"; }
		}
	}

	[StoredClass("FlowCharts.NetworkDiagramDocumentType")]
	public class NetworkDiagramDocumentType : FlowDocumentTypeBase
	{
		public override string DefaultToolboxGroupName
		{
			get { return "Networks"; }
		}
	}
}
