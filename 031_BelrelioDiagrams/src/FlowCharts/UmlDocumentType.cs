/*
 * Flow document type whose default toolbox group is named Uml.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.UmlDocumentType")]
	public class UmlDocumentType : FlowDocumentTypeBase
	{
		public override string DefaultToolboxGroupName => "Uml";
	}
}
