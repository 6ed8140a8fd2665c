/*
 * Stored record of one open document, written and read by DesignerModelState: the document itself,
 * its name, an optional file path and whether it had unsaved changes.
 */
using Belrelio.Drawing.UI;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.UI
{
	[StoredClass("Diagrams.DocumentModelState")]
	public class DocumentModelState
	{
		[StoredProperty]
		public Document Document { get; set; }

		[StoredProperty]
		public string Name { get; set; }
        
        [StoredProperty]
		public string FilePath { get; set; }

		[StoredProperty]
		public bool IsModified { get; set; }

	}
}
