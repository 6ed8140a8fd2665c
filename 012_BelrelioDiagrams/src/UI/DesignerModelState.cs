/*
 * Snapshots the open documents of a designer model into a storable object and rebuilds them later.
 * Save records each document model's document, name and modified flag, plus the index of the
 * current one. Restore creates a DocumentModel for every stored entry, appends it to the model,
 * and reselects the current one. File paths are carried only when storeFileSource is true.
 */
using System.Collections.Generic;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.UI
{
	[StoredClass("Diagrams.DesignerModelState")]
	public class DesignerModelState
	{
		private List<DocumentModelState> documents = new List<DocumentModelState>();
		
		[StoredProperty]
		public List<DocumentModelState> Documents
		{
			get { return documents; }
		}

		[StoredProperty]
		public int CurrentModelIndex
		{
			get;
			set;
		}
		
		public static DesignerModelState Save(DesignerModel model, bool storeFileSource = false)
		{
			DesignerModelState state = new DesignerModelState();

			foreach (DocumentModel documentModel in model.DocumentModels)
			{
				DocumentModelState ds = new DocumentModelState()
				{
					Document = documentModel.Document,
					Name = documentModel.DocumentName,
					IsModified = documentModel.IsDocumentModified
				};

				if (storeFileSource)
				{
					// Only a string FileSource is kept; any other source type is stored as null.
					ds.FilePath = documentModel.FileSource as string;
				}

				state.Documents.Add(ds);
			}

			// IndexOf returns -1 when there is no current document model or it is not in the list.
			state.CurrentModelIndex = model.DocumentModels.IndexOf(model.DocumentModel);
			
			return state;
		}

		public static void Restore(DesignerModel model, DesignerModelState state, bool storeFileSource = false)
		{
			foreach (DocumentModelState ds in state.Documents)
			{
				// New models are appended to whatever the model already holds. The stored index is
				// applied to that combined list, so it selects the right document only if the list
				// started empty.
				DocumentModel documentModel = new DocumentModel(model.Container, ds.Document, ds.Name);
				documentModel.IsDocumentModified = ds.IsModified;

				if (storeFileSource)
				{
					documentModel.FileSource = ds.FilePath;
				}

				model.DocumentModels.Add(documentModel);
			}

			// A stored index of -1 leaves the current document model as it is.
			if (state.CurrentModelIndex != -1)
			{
				model.DocumentModel = model.DocumentModels[state.CurrentModelIndex];
			}
		}
	}
}
