/*
 * A document sub-model with SaveLocal and Print commands, plus an empty model source for it.
 * Saving writes the parent's document to the chosen file through the parent's serialization
 * service. It then marks the change tracker as saved and takes the file name as the document name.
 */
using Belrelio.Drawing;
using System.IO;
using System.Windows.Controls;

namespace Belrelio.Diagrams.UI
	{
	public class DiagramFileModel : SubModel<DocumentModel>
		{
		public DiagramFileModel ( IContainer container, DocumentModel parentModel, string name ) : base ( container, parentModel, name )
			{
			}

		[Command ( "SaveLocal" )]
		public void SaveDocumentLocal ()
			{
			SaveFileDialog saveFileDialog = new SaveFileDialog ();
			saveFileDialog.DefaultExt = "grl";
			saveFileDialog.Filter = "Grapholite files|*.grl";
			if ( saveFileDialog.ShowDialog ().Value )
				{
				using ( Stream file = saveFileDialog.OpenFile () )
					{
					ParentModel.SerializationService.WriteToPackage ( ParentModel.Document, file );
					// This runs only after the write has returned; if the write throws, the
					// tracker and the document name stay unchanged.
					ParentModel.ChangeTracker.MarkSaved ();
					ParentModel.DocumentName = saveFileDialog.SafeFileName;
					}
				}
			}

		[Command]
		public void Print ()
			{
			new PrintWork ( ParentModel.DocumentName, ParentModel.Document ).Run ();
			}
		}


	public class DiagramFileModelSource:SubModelSource<DiagramFileModel>
		{
		}
	}
