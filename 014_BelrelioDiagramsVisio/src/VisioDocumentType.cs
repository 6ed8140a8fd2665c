using Belrelio.Serialization;

namespace Belrelio.Diagrams.Visio {
	/// <summary>
	/// Type of a document imported from Visio: shapes joined by connectors, as in a flow chart.
	/// </summary>
	[StoredClass("Visio.VisioDocumentType")]
	public class VisioDocumentType : FlowDocumentTypeBase {
	}
}
