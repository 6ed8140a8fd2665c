
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Text documents
	/// </summary>
	[StoredClass("Diagrams.GeneralDocumentType")]
	public class GeneralDocumentType : FlowDocumentTypeBase
	{

		/// <summary>
		/// Public constructor
		/// </summary>
		public GeneralDocumentType()
		{
		}
	}
}
