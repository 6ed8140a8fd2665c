/*
 * Plain document type, not a flow type, with toolbox group Mockup.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.MockupDocumentType")]
	public class MockupChartDocumentType : DocumentType
	{
		public override string DefaultToolboxGroupName => "Mockup";
	}
}
