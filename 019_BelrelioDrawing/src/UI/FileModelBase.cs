/*
 * Implements the designer's file commands: new, open, save, save as, save as template, print,
 * export and close, along with the saved session and the recent-files list. Each command works on
 * the parent model's active DocumentModel. Saving serializes the document into a package byte
 * array with SerializationService and writes it through IFileSystemProvider, then calls SaveState.
 * SaveState writes a state file listing the open documents, plus one package per document whose
 * state changed, named by that document's Guid inside STATE_FOLDER. RestoreState reads these back
 * and rebuilds the document models. Subclasses supply the license checks, model creation and the
 * after-open and after-save hooks.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;

using Belrelio;

namespace Belrelio.Drawing.UI
{
	/// <summary>
	/// Base model of the file commands and of the saved application state
	/// </summary>
	/// <typeparam name="TApplicationModel">Application model</typeparam>
	/// <typeparam name="TDocumentModel">Document model</typeparam>
	/// <typeparam name="TDocument">Type of document</typeparam>
	public abstract class FileModelBase<TApplicationModel, TDocumentModel, TDocument> : ChildViewModel<TApplicationModel> 
		where TApplicationModel: DesignerModelBase<TDocumentModel>
		where TDocumentModel: ViewModel, IDocumentModel<TDocument>
		where TDocument: class
	{
		/// <summary>
		/// Resolved on first access through UIService, then cached.
		/// </summary>
		IDesignerUIService uiService = null;

		/// <summary>
		/// Resolved on first access through ProgressDialog, then cached.
		/// </summary>
		IProgressDialog progressDialog = null;

		/// <summary>
		/// Readers, one per extension. This list builds the open-dialog filter and also picks the
		/// reader by path suffix, so the first matching entry wins.
		/// </summary>
		IList<IFileOpenFilter<TDocument>> openFilters;

		public FileModelBase(IContainer container, TApplicationModel parentModel)
			: base(container, parentModel)
		{
			// These services are resolved eagerly, so the container must already have them
			// registered when the model is constructed.
			FileSystem = container.Resolve<IFileSystemProvider>();
			SerializationService = container.Resolve<SerializationService>();
			MessageDialog = container.Resolve<IMessageDialog>();
			LicenseProvider = container.Resolve<ILicenseProvider>();
			openFilters = container.Resolve<IList<IFileOpenFilter<TDocument>>>();

			parentModel.PropertyChanged += parentModel_PropertyChanged;
		}

		/// <summary>
		/// Reacts only to "DocumentModel" changes, so command availability is refreshed when the
		/// active document switches or becomes null.
		/// </summary>
		void parentModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "DocumentModel")
			{
				UpdateCommands();
			}
		}

		/// <summary>
		/// Gets the file system.
		/// </summary>
		/// <value>The file system.</value>
		public IFileSystemProvider FileSystem { get; }

		/// <summary>
		/// Gets the UI service.
		/// </summary>
		/// <value>The UI service.</value>
		public IDesignerUIService UIService
		{
			get { return uiService ?? (uiService = Container.Resolve<IDesignerUIService>()); }
		}

		public SerializationService SerializationService { get; }

		/// <summary>
		/// Gets the progress dialog.
		/// </summary>
		/// <value>The progress dialog.</value>
		public IProgressDialog ProgressDialog
		{
			get { return progressDialog = progressDialog ?? Container.Resolve<IProgressDialog>(); }
		}

		public IMessageDialog MessageDialog { get; }

		public ILicenseProvider LicenseProvider { get; }

		protected abstract Task<bool> CheckSaveLicense();

		protected abstract Task<bool> CheckSaveAsLicense();

		protected string GetExtension()
		{
			var constants = Container.Resolve<IApplicationConstants>();
			// The cast returns null if the constant is null and throws if the value is not a
			// string.
			return (string)constants["FileExtension"];
		}

		protected string GetFileExtensionName()
		{
			var constants = Container.Resolve<IApplicationConstants>();
			return (string)constants["FileExtensionName"];
		}

		/// <summary>
		/// Unlike Save, this path checks no license. It relies on SaveHackIsEnabled to stop it from
		/// running while DocumentModel is null.
		/// </summary>
		[Command]
		public async void SaveHack()
		{
			var doc = ParentModel.DocumentModel;
			if (doc.FileSource != null)
			{
				await SaveDocumentCoreHack(doc, doc.FileSource);
			}
			else
			{
				await SaveDocumentAsCoreHack(doc);
			}
		}

		public bool SaveHackIsEnabled()
		{
			return ParentModel.DocumentModel != null;
		}

		[Command]
		public async void SaveAsHack()
		{
			var doc = ParentModel.DocumentModel;
			await SaveDocumentAsCoreHack(doc);
		}

		public bool SaveHackAsIsEnabled()
		{
			return ParentModel.DocumentModel != null;
		}


		/// <summary>
		/// These folder and file names are settable. They must be set before the first SaveState or
		/// RestoreState to take effect.
		/// </summary>
		public string STATE_FOLDER { get; set; } = "ApplicationState";

		public string STATE_FILE { get; set; } = "state.xml";

		public string TEMPLATES_FOLDER { get; set; } = "Templates";

		/// <summary>
		/// Stored with a null folder, unlike the state and template files.
		/// </summary>
		public string MRUFILE { get; set; } = "mruList";

		/// <summary>
		/// Serializes first and hands the bytes to the dialog save. If the user picks a file,
		/// SaveDocumentCore writes to it again and runs OnAfterSave and SaveState. Only after that
		/// does the model take the new source, name and MRU entry. SaveDocumentCore reports its own
		/// errors, so these updates run whether or not its write succeeded.
		/// </summary>
		async Task SaveDocumentAsCoreHack(TDocumentModel model)
		{
			try
			{
				var data = SerializationService.WriteToPackage(model.Document);
				var file = await FileSystem.SaveWithDialogHack(GetExtension(), model.DocumentName, GetExtension(), data);
				if (file != null)
				{
					await SaveDocumentCore(model, file);

					model.FileSource = file;
					model.DocumentName = file.DisplayName;
					await AddToRecentFilesList(file);
					model.IsDocumentModified = false;
					// Saved a second time so the state file records the new token and name.
					await SaveState();
				}
			}
			catch (Exception ex)
			{
				await MessageDialog.ShowMessageAsync(string.Format(LocalizationService.Current.GetString("File", "CantSave", "Can't save file")), ex.Message);
			}
		}

		async Task SaveDocumentCoreHack(TDocumentModel model, IFile file)
		{
			ProgressDialog.Show("");
			// The short delay yields to the caller after the dialog is shown, before serialization
			// starts.
			await Task.Delay(20);
			try
			{
				try
				{
					var data = SerializationService.WriteToPackage(model.Document);
					await FileSystem.SaveHack(file, data);
					model.IsDocumentModified = false;
					await SaveState();
				}
				catch (Exception ex)
				{
					await MessageDialog.ShowMessageAsync(string.Format(LocalizationService.Current.GetString("File", "CantSave", "Can't save file")), ex.Message);
				}
			}
			finally
			{
				// The dialog is hidden even when the save failed and a message was shown.
				ProgressDialog.Hide();
			}
		}

		[Command]
		public void New()
		{
			UIService.ShowNewDocumentUI();
		}

		[Command]
		public async void Open()
		{
			try
			{
				// Joins every filter's extension with commas. For example, two filters with
				// extensions a and b produce "a,b".
				var filter = string.Join(",", openFilters.Select(f => f.Extension).ToArray());
				var sourceFile = await FileSystem.ShowOpenDialog(filter);

				if (sourceFile != null)
				{
					// Passing false makes the file the document's own source and adds it to the
					// recent list.
					await OpenDocument(sourceFile, false);
				}
			}
			catch (Exception ex)
			{
				await MessageDialog.ShowMessageAsync(string.Format(LocalizationService.Current.GetString("File", "CantOpen", "Can't open file")), ex.Message);
			}
		}

        /// <summary>
        /// Save document
        /// </summary>
		[Command]
		public async void Save()
		{
			var doc = ParentModel.DocumentModel;
			// If the license check returns false, nothing happens and no message is shown.
			if (await CheckSaveLicense())
			{
				if (doc.FileSource != null)
				{
					await SaveDocumentCore(doc, doc.FileSource);
				} else
				{
					// A document with no source yet goes through the save dialog.
					await SaveDocumentAsCore(doc);
				}
			}
		}

		public bool SaveIsEnabled()
		{
			return ParentModel.DocumentModel != null;
		}

		[Command]
		public async void SaveAs()
		{
			if (await CheckSaveAsLicense())
			{
				await SaveDocumentAsCore(ParentModel.DocumentModel);
			}
		}

		public bool SaveAsIsEnabled()
		{
			return ParentModel.DocumentModel != null;
		}

		[Command]
		public async void SaveAsTemplate()
		{
			if (await CheckSaveLicense())
			{
				await SaveDocumentAsTemplateCore(ParentModel.DocumentModel);
			}
		}

		public bool SaveAsTemplateIsEnabled()
		{
			return ParentModel.DocumentModel != null;
		}

		[Command]
		public void Print()
		{
			UIService.ShowPrintUI();
		}

		[Command]
		public void Export()
		{
			UIService.ShowExportUI();
		}

		public bool ExportIsEnabled()
		{
			return ParentModel.DocumentModel != null;
		}

		/// <summary>
		/// For a non-template open, a document already open from the same path (exact string
		/// compare) is activated instead of being read again. Templates always create a new
		/// document.
		/// </summary>
		public async Task OpenDocument(IFile file, bool useAsTemplate, string name = null)
		{
			if (!useAsTemplate)
			{
				foreach (var model in ParentModel.DocumentModels)
				{
					var f = model.FileSource;
					if (f != null && f.Path == file.Path)
					{
						ParentModel.DocumentModel = model;
						UIService.ShowDesignerUI();

						return;
					}
				}
			}

			ProgressDialog.Show("");
			await Task.Delay(20);
			try
			{
				try
				{
					using (var stream = await file.OpenStreamForReadAsync())
					{
						TDocument result = default(TDocument);
						// The lowercased path is compared with each extension, so filter
						// extensions must be lowercase to match.
						var filter = openFilters.Where(f => file.Path.ToLower().EndsWith(f.Extension)).FirstOrDefault();
						if (filter == null)
						{
							throw new Exception(LocalizationService.Current.GetString("File", "UnknownFormat", "Unknown file format"));
						}

						try
						{
							result = filter.ReadFromStream(stream);
							// A non-native format is forced into template mode. The imported file
							// then never becomes the FileSource, so a later save goes through the
							// save dialog.
							if (!filter.IsNativeFormat)
							{
								useAsTemplate = true;
							}
						}
						catch
						{
							// Any reader failure is replaced by the generic unknown-format error,
							// and its own message is lost.
							throw new Exception(LocalizationService.Current.GetString("File", "UnknownFormat", "Unknown file format"));
						}

						if (string.IsNullOrWhiteSpace(name))
						{
							name = file.DisplayName;
						}

						var model = CreateNewDocumentModel(result, name);

						if (!useAsTemplate)
						{
							model.FileSource = file;
						}
						// The model is added before it is made active, so the active model is
						// always found in DocumentModels. SaveState and CloseDocumentCore both use
						// IndexOf on it.
						ParentModel.DocumentModels.Add(model);
						ParentModel.DocumentModel = model;

						if (!useAsTemplate)
						{
							await AddToRecentFilesList(file);
						}

						await OnAfterOpen(result, filter, useAsTemplate);
						UIService.ShowDesignerUI();
					}
				}
				catch (Exception ex)
				{
					// The message names the path. The outer finally still hides the progress
					// dialog.
					await MessageDialog.ShowMessageAsync(string.Format(LocalizationService.Current.GetString("File", "CantOpen", "Can't open file") + ": {0}", file.Path),
						ex.Message);
				}
			} finally
			{
				ProgressDialog.Hide();
			}
		}

		protected abstract Task OnAfterOpen(TDocument document, IFileOpenFilter<TDocument> filter, bool useAsTemplate);

		protected abstract TDocumentModel CreateNewDocumentModel(TDocument document, string name);

		public async Task OpenSampleDocument(string path, string name)
		{
			// Resource files are opened as templates, so the sample never gets a FileSource.
			var file = await FileSystem.GetResourceFile(path);

			await OpenDocument(file, true, name);
		}

		public async Task OpenTemplateDocument(string templateName)
		{
			// The name gets a ".grl" suffix. For example, "Flow" reads "Flow.grl" from
			// TEMPLATES_FOLDER.
			var file = await FileSystem.GetLocalFile(templateName + ".grl", TEMPLATES_FOLDER);
			await OpenDocument(file, true, templateName);
		}

		/// <summary>
		/// The file is found by token alone; path is used only in the error message.
		/// </summary>
		public async Task OpenRecentDocument(string token, string path)
		{
			try
			{
				var file = await FileSystem.GetMRUFile(token);
				await OpenDocument(file, false);
			}
			catch (Exception ex)
			{
				await MessageDialog.ShowMessageAsync(string.Format(LocalizationService.Current.GetString("File", "CantOpen", "Can't open file") + ": {0}", path),
					ex.Message);
			}
		}

		async Task SaveDocumentAsCore(TDocumentModel model)
		{
			// The dialog call sits outside the try, so only errors after it are reported here.
			// Clearing IsDocumentModified is left to SaveDocumentCore.
			var file = await FileSystem.ShowSaveDialog(GetExtension(), model.DocumentName, GetExtension(), model.FileSource);
			try
			{
				if (file != null)
				{
					await SaveDocumentCore(model, file);

					model.FileSource = file;
					model.DocumentName = file.DisplayName;
					await AddToRecentFilesList(file);
				}
			}
			catch (Exception ex)
			{
				await MessageDialog.ShowMessageAsync(string.Format(LocalizationService.Current.GetString("File", "CantSave", "Can't save file")), ex.Message);
			}
		}

		async Task SaveDocumentAsTemplateCore(TDocumentModel model)
		{
			var name = await MessageDialog.PromtAsync(LS.GetString("Designer", "SaveASTemplate", "Save As Template"),
				LS.GetString("Properties", "Name", "Name"), LS.GetString("Designer", "NewTemplate", "New template"));
			try
			{
				// The prompt's result plus ".grl" becomes the template file name in
				// TEMPLATES_FOLDER.
				var file = await FileSystem.CreateLocalFile(name + ".grl", TEMPLATES_FOLDER);
				using (var stream = await file.OpenStreamForWriteAsync())
				{
					SerializationService.WriteToPackage(model.Document, stream);
				}
			}
			catch (Exception ex)
			{
				await MessageDialog.ShowMessageAsync(string.Format(LocalizationService.Current.GetString("File", "CantSave", "Can't save file")), ex.Message);
			}
		}

		/// <summary>
		/// Saves the document core.
		/// </summary>
		/// <param name="model">Model.</param>
		/// <param name="file">File.</param>
		async Task SaveDocumentCore(TDocumentModel model, IFile file)
		{
			ProgressDialog.Show("");
			await Task.Delay(20);
			try
			{
				try
				{
					// The document is serialized before the file is opened, so a serialization
					// error is reported before anything is written.
					var data = SerializationService.WriteToPackage(model.Document);
					using (var stream = await file.OpenStreamForWriteAsync())
					{
						stream.Write(data, 0, data.Length);
						// Cleared only after Write returns. If the write throws, the document
						// stays marked modified.
						model.IsDocumentModified = false;
					}

					// If OnAfterSave throws, SaveState is skipped and the save-error message is
					// shown.
					await OnAfterSave(model);
					await SaveState();
				}
				catch (Exception ex)
				{
					await MessageDialog.ShowMessageAsync(string.Format(LocalizationService.Current.GetString("File", "CantSave", "Can't save file")), ex.Message);
				}
			}
			finally
			{
				ProgressDialog.Hide();
			}
		}

		protected abstract Task OnAfterSave(TDocumentModel model);

		/// <summary>
		/// Holds the running state save. SaveState hands out this same task until it completes, so
		/// overlapping calls never start a second write.
		/// </summary>
		private Task stateSavingTask;

		/// <summary>
		/// Close document
		/// </summary>
		/// <param name="documentModel">Document model.</param>
		public async Task CloseDocument(TDocumentModel documentModel, bool checkIfModified = true)
		{
			// A modified document closes only after the user confirms. Declining leaves it open
			// and unchanged.
			if (checkIfModified && documentModel.IsDocumentModified)
			{
				if (await MessageDialog.ConfirmAsync(LocalizationService.Current.GetString("File", "Modified", "Document is modified. All changes will be lost")))
				{
					await CloseDocumentCore(documentModel);
				}
			} else
			{
				await CloseDocumentCore(documentModel);
			}
		}

		async Task CloseDocumentCore(TDocumentModel documentModel)
		{
			// When the active document closes, the previous one becomes active, or the next one if
			// it was first. With [A,B,C], closing A activates B and closing C activates B. A lone
			// document leaves DocumentModel null. This is chosen before removal, while the index
			// is still valid.
			if (documentModel == ParentModel.DocumentModel)
			{
				var newModel = default(TDocumentModel);
				if (ParentModel.DocumentModels.Count > 1)
				{
					var index = ParentModel.DocumentModels.IndexOf(documentModel);
					if (index == 0)
					{
						newModel = ParentModel.DocumentModels[1];
					} else
					{
						newModel = ParentModel.DocumentModels[index - 1];
					}
				}
				ParentModel.DocumentModel = newModel;
			}

			documentModel.CleanUp();
			ParentModel.DocumentModels.Remove(documentModel);
			if (ParentModel.DocumentModels.Count == 0)
			{
				// With no documents left, the new-document UI is shown.
				UIService.ShowNewDocumentUI();
			}
			await DeleteDocumentState(documentModel);
		}

		/// <summary>
		/// Is state modified?
		/// </summary>
		/// <returns>The state modified.</returns>
		public bool IsStateModified()
		{
			foreach (var d in ParentModel.DocumentModels)
			{
				if (d.IsStateModified)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Saves the state.
		/// </summary>
		/// <returns>The async task</returns>
		public Task SaveState()
		{
			// Call A starts a save. Call B made while A runs gets A's task, so changes made after
			// A began are written only by a later call C that starts once A has completed.
			if (stateSavingTask == null || stateSavingTask.IsCompleted)
			{
				stateSavingTask = SaveStateCore();
			}

			return stateSavingTask;
		}

		async Task SaveStateCore()
		{
			try
			{
				var state = new DesignerModelState();
				foreach (var model in ParentModel.DocumentModels)
				{
					// The Guid is assigned lazily on the first state save. It names the document's
					// package file in STATE_FOLDER.
					if (model.Guid == null)
					{
						model.Guid = Guid.NewGuid().ToString();
					}

					var ds = new DocumentModelState()
					{
						Name = model.DocumentName,
						Guid = model.Guid,
						IsModified = model.IsDocumentModified
					};
					if (model.FileSource != null)
					{
						ds.Token = model.FileSource.Token;
					}

					state.Documents.Add(ds);
				}
				// Set to -1 when the active model is null or not in the list.
				state.CurrentModelIndex = ParentModel.DocumentModels.IndexOf(ParentModel.DocumentModel);
				var file = await FileSystem.CreateLocalFile(STATE_FILE, STATE_FOLDER);
				using (var stream = await file.OpenStreamForWriteAsync())
				{
					SerializationService.WriteToStream(state, stream);
				}

				// Save documents
				foreach (var model in ParentModel.DocumentModels)
				{
					// Only documents flagged as state-modified are rewritten. A failed write
					// leaves the flag set, so the next SaveState tries again.
					if (model.IsStateModified)
					{
						try
						{
							var data = SerializationService.WriteToPackage(model.Document);
							file = await FileSystem.CreateLocalFile(model.Guid, STATE_FOLDER);
							using (var stream = await file.OpenStreamForWriteAsync())
							{
								stream.Write(data, 0, data.Length);
							}
							model.IsStateModified = false;
						}
						catch
						{ }
					}
				}
			} catch
			{ }
		}

		public async Task RestoreState()
		{
			try
			{
				DesignerModelState state = new DesignerModelState();
				try
				{
					var file = await FileSystem.GetLocalFile(STATE_FILE, STATE_FOLDER);
					if (file != null)
					{
						using (var stream = await file.OpenStreamForReadAsync())
						{
							// A missing or unreadable state file leaves an empty state, but stored
							// packages are still recovered below.
							state = (DesignerModelState)SerializationService.ReadFromStream(stream);
						}
					}
				}
				catch
				{
					state = new DesignerModelState();
				}

				// get model files
				var files = await FileSystem.GetLocalFiles(STATE_FOLDER);
				var models = new Dictionary<string, TDocument>();
				foreach (var file in files)
				{
					// Every other file in the folder is read as a document package keyed by its
					// DisplayName. An unreadable file, or a duplicate key making Add throw, is
					// skipped.
					if (file.FullName == STATE_FILE)
					{
						continue;
					}
					try
					{
						using (var stream = await file.OpenStreamForReadAsync())
						{
							var data = SerializationService.ReadFromPackage(stream);
							models.Add(file.DisplayName, (TDocument)data);
						}
					} catch
					{ }
				}

				// Compared by reference. Documents listed in the state are rebuilt in their saved
				// order with their saved flags.
				var processed = new HashSet<TDocument>();
				// create document models
				foreach (var docState in state.Documents)
				{
					if (models.ContainsKey(docState.Guid))
					{
						var model = models[docState.Guid];
						var editor = CreateNewDocumentModel(model, docState.Name);
						editor.Guid = docState.Guid;
						editor.IsDocumentModified = docState.IsModified;
						editor.IsStateModified = false;
						if (!string.IsNullOrWhiteSpace(docState.Token))
						{
							try
							{
								// If the token can't be resolved, FileSource stays null and a
								// later save goes through the dialog.
								editor.FileSource = await FileSystem.GetMRUFile(docState.Token);
							}
							catch
							{ }
						}

						ParentModel.DocumentModels.Add(editor);
						processed.Add(model);
					}
				}

				// recover unprocessed models
				foreach (var key in models.Keys)
				{
					var model = models[key];
					if (!processed.Contains(model))
					{
						// Packages absent from the state list are added after the listed ones and
						// marked modified, so they show as unsaved.
						var editor = CreateNewDocumentModel(model, "Reсovered");
						editor.Guid = key;
						editor.IsDocumentModified = true;
						ParentModel.DocumentModels.Add(editor);
						processed.Add(model);
					}
				}

				// set current model
				if (state.CurrentModelIndex != -1 && state.CurrentModelIndex < ParentModel.DocumentModels.Count)
				{
					ParentModel.DocumentModel = ParentModel.DocumentModels[state.CurrentModelIndex];
				}
				// fallback
				if (ParentModel.DocumentModel == null && ParentModel.DocumentModels.Count > 0)
				{
					ParentModel.DocumentModel = ParentModel.DocumentModels[0];
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Deletes the document state.
		/// </summary>
		/// <returns>The document state.</returns>
		/// <param name="documentModel">Document model.</param>
		async Task DeleteDocumentState(TDocumentModel documentModel)
		{
			try
			{
				// A null Guid means no package was ever written, so only the state file is
				// rewritten.
				if (documentModel.Guid != null)
				{
					await FileSystem.DeleteLocalFile(documentModel.Guid, STATE_FOLDER);
				}

				await SaveState();
			}
			catch
			{ }
		}

		public async Task<List<TemplateGalleryItem>> GetTemplateFiles()
		{
			var files = await FileSystem.GetLocalFiles(TEMPLATES_FOLDER);
			// Title and FileName both come from DisplayName. PreviewUrl is a fixed marker string
			// for user templates.
			return files.Select(f => new TemplateGalleryItem()
			{
				Title = f.DisplayName,
				FileName = f.DisplayName,
				PreviewUrl = "UserTemplate"
			}).ToList();
		}

		public async Task DeleteTemplateFile(string templateName)
		{
			// The file is deleted only after the user confirms.
			if (await MessageDialog.ConfirmAsync(string.Format(LS.GetString("File", "DeleteFile", "Delete {0}?"), templateName)))
			{
				await FileSystem.DeleteLocalFile(templateName + ".grl", TEMPLATES_FOLDER);
			}
		}

		protected async Task AddToRecentFilesList(IFile file)
		{
			try
			{
				// Registers the file with the file system to get its token. The whole list is then
				// read, extended and rewritten. Errors are swallowed, so a failing list never
				// breaks an open or save.
				var token = FileSystem.AddMRUFile(file);

				var mrudata = await ReadRecentFiles();
				mrudata.AddFile(token, file.Path, file.DisplayName);
				var mru = await FileSystem.CreateLocalFile(MRUFILE, null);
				using (var stream = await mru.OpenStreamForWriteAsync())
				{
					SerializationService.WriteToStream(mrudata, stream);
				}
			}
			catch
			{
			}
		}

		public async Task<List<RecentGalleryItem>> GetRecentFiles()
		{
			var recent = await ReadRecentFiles();
			return recent.Files.Select(f => new RecentGalleryItem()
			{
				Title = f.DisplayName,
				FileUrl = f.Path,
				Token = f.Token
			}).ToList();
		}

		protected async Task<RecentFiles> ReadRecentFiles()
		{
			try
			{
				var mru = await FileSystem.GetLocalFile(MRUFILE, null);
				if (mru != null)
				{
					using (var stream = await mru.OpenStreamForReadAsync())
					{
						// The as-cast yields null if the stored object is not a RecentFiles. A
						// missing file or any read error returns an empty list.
						return SerializationService.ReadFromStream(stream) as RecentFiles;
					}
				}
				else
				{
					return new RecentFiles();
				}
			} catch
			{
				return new RecentFiles();
			}
		}
	}
}
