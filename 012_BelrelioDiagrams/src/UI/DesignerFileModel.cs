/*
 * Provides the designer's file commands: save-license checks, inserting pictures, captured images
 * and SVG drawings into the active document, analytics after open and save, exporting through
 * format-specific filters, and loading and saving document themes. Most commands follow one
 * pattern: ask the file system for a file, stop when the dialog returns null, then read or write a
 * stream. Several commands report any exception through a message dialog. Where a progress dialog
 * is shown, a finally block hides it. The commands act on ParentModel.DocumentModel, which the
 * IsEnabled methods check for null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams.UI
{
	public class DesignerFileModel : FileModelBase<DesignerModel, DocumentModel, Document>
	{
		/// <summary>
		/// Resolved once in the constructor; both ExportDocument overloads pick their filter from
		/// this list by format.
		/// </summary>
		private IList<IFileExportFilter> exportFilters;

		public DesignerFileModel(IContainer container, DesignerModel parentModel) : base(container, parentModel)
		{
			exportFilters = Container.Resolve<IList<IFileExportFilter>>();
		}

		/// <summary>
		/// Shown by OnAfterOpen after a file opened through a vsdx or vdx filter, warning that the
		/// imported content may be incomplete or altered.
		/// </summary>
		protected const string visioMessage = "This file is converted from Microsoft Visio format.\r\n \r\nGrapholite diagram model is quite different from the Visio’s one and we are not able to guarantee 100% compatibility with this format, that is why some information from the initial file can be missed or corrupted.\r\n \r\nWe are constantly working on the import improvement. If any import errors are critical for your project please send us a message and we will try to fix them with high priority.";

		#region FileModelBase implementation

		/// <summary>
		/// Gates Save on its licensed feature; the provider may show a purchase dialog before
		/// returning false.
		/// </summary>
		protected override async Task<bool> CheckSaveLicense()
		{
			return await LicenseProvider.CheckLicenseAndShowPurchaseDialog((LicensedFeature)DesignerLicensedFeature.Save);
		}

		protected override async Task<bool> CheckSaveAsLicense()
		{
			return await LicenseProvider.CheckLicenseAndShowPurchaseDialog((LicensedFeature)DesignerLicensedFeature.SaveAs);
		}

		/// <summary>
		/// Reads the chosen jpg, jpeg or png file into a buffer sized from the stream length and
		/// inserts it. The inner catch turns errors into a message. The outer finally hides the
		/// progress dialog even if showing that message fails.
		/// </summary>
		[Command]
		public async void InsertPicture()
		{
			var file = await Container.Resolve<IFileSystemProvider>().ShowOpenDialog("jpg,jpeg,png");
			if(file != null) {
				var progressDialog = Container.Resolve<IProgressDialog>();
				try {
					try {
						progressDialog.Show("");
						using(var stream = await file.OpenStreamForReadAsync()) {
							var bytes = new byte[stream.Length];
							stream.Read(bytes, 0, (int)stream.Length);
							ParentModel.DocumentModel.InsertPicture(bytes);
							ParentModel.DocumentModel.DefaultTool.IsActive = true;
						}
					}
					catch(Exception exception) {
						await MessageDialog.ShowMessageAsync(exception.Message);
					}
				}
				finally {
					progressDialog.Hide();
				}
			}
		}

		/// <summary>
		/// A null result means nothing was captured, so nothing is inserted; there is no progress
		/// dialog or error handling here.
		/// </summary>
		[Command]
		public async void CapturePicture()
		{
			var bytes = await Container.Resolve<IFileSystemProvider>().CapturePicture();
			if(bytes != null) {
				ParentModel.DocumentModel.InsertPicture(bytes);
				ParentModel.DocumentModel.DefaultTool.IsActive = true;
			}
		}

		/// <summary>
		/// Any exception, including one from opening the stream, is reported only as "Unknown file
		/// format", without its details.
		/// </summary>
		[Command]
		public async void InsertDrawing()
		{
				var file = await Container.Resolve<IFileSystemProvider>().ShowOpenDialog("svg");
				if(file != null) {
					try {
						using(var stream = await file.OpenStreamForReadAsync()) {
								ParentModel.DocumentModel.InsertSvg(stream, ParentModel.DocumentModel.ViewModel.DrawingView.HitTestContext);
								ParentModel.DocumentModel.DefaultTool.IsActive = true;
						}
					}
					catch {
					await Container.Resolve<IMessageDialog>().ShowMessageAsync("Unknown file format");
					}
				}
		}

		/// <summary>
		/// Both enable checks guard the insert commands, which dereference
		/// ParentModel.DocumentModel.
		/// </summary>
		public bool InsertPictureIsEnabled()
		{
			return ParentModel.DocumentModel != null;
		}

		public bool InsertDrawingIsEnabled()
		{
			return ParentModel.DocumentModel != null;
		}

		/// <summary>
		/// The event category is the runtime type name of the document type. The label is the
		/// filter extension for imports, otherwise "template" or "grl". The extension test is
		/// case-sensitive, so "VSDX" shows no warning.
		/// </summary>
		protected override async Task OnAfterOpen(Document document, IFileOpenFilter<Document> filter, bool useAsTemplate)
		{
			if(!filter.IsNativeFormat) {
				Container.Resolve<IAnalyticsService>().TrackEvent("Import", document.DocumentType.GetType().Name, filter.Extension, 0);
			}
			else {
				Container.Resolve<IAnalyticsService>().TrackEvent("Open", document.DocumentType.GetType().Name, useAsTemplate ? "template" : "grl", 0);
			}
			if(filter.Extension == "vsdx" || filter.Extension == "vdx") {
				await ParentModel.Container.Resolve<IMessageDialog>().ShowMessageAsync(visioMessage);
			}
		}

		/// <summary>
		/// Nothing is awaited, so an already completed task is returned.
		/// </summary>
		protected override Task OnAfterSave(DocumentModel model)
		{
			model.Container.Resolve<IAnalyticsService>().TrackEvent("Save", model.Document.DocumentType.GetType().Name, "", 0);
			return Task.FromResult(0);
		}

		protected override DocumentModel CreateNewDocumentModel(Document document, string name)
		{
			return new DocumentModel(ParentModel.Container, document, name);
		}

		/// <summary>
		/// Exactly one filter must match the format, otherwise Single throws before any dialog
		/// opens. A cancelled save dialog writes nothing, and the file stream is disposed once the
		/// filter finishes.
		/// </summary>
		public async Task ExportDocument(Document document, Page page, string name, DrawingExportFormat format, IFileExportParameters parameters)
		{
			var exportFilter = exportFilters.Where(f => f.Format == format).Single();
			var file = await FileSystem.ShowSaveDialog(exportFilter.Extension, name, exportFilter.Extension);
			if(file != null) {
				using(var stream = await file.OpenStreamForWriteAsync()) {
					await exportFilter.WriteToStream(document, page, parameters, stream);
				}
			}
		}
		/// <summary>
		/// Writes straight into the caller's stream and leaves its disposal to the caller.
		/// </summary>
		public async Task ExportDocument(Document document, Page page, Stream stream, DrawingExportFormat format, IFileExportParameters parameters)
		{
			await exportFilters.Where(f => f.Format == format).Single().WriteToStream(document, page, parameters, stream);
		}
		#endregion

		[Command]
		public async void OpenTheme()
		{
			IFile file = await FileSystem.ShowOpenDialog("grltheme");
			if(file != null) {
				ProgressDialog.Show("");
				try {
					try {
						using(Stream stream = await file.OpenStreamForReadAsync()) {
							DocumentTheme theme;
							// A read or cast failure, such as a package that holds something other
							// than a DocumentTheme, becomes a localized "Unknown file format"
							// error. The outer catch shows it with the file path, and the theme is
							// replaced only on success.
							try {
								theme = (DocumentTheme)SerializationService.ReadFromPackage(stream);
								ParentModel.DocumentModel.Document.Theme = theme;
							}
							catch {
								throw new Exception(LocalizationService.Current.GetString("File", "UnknownFormat", "Unknown file format"));
							}
						}
					}
					catch(Exception exception) {
						await MessageDialog.ShowMessageAsync(string.Format(LocalizationService.Current.GetString("File", "CantOpen", "Can't open file") + ": {0}", file.Path), exception.Message);
					}
				}
				finally {
					ProgressDialog.Hide();
				}
			}
		}

		[Command]
		public async void SaveTheme()
		{
			// Offers "Theme" as the default file name and writes the current document's theme.
			// Errors show a localized message together with the exception text.
			var file = await FileSystem.ShowSaveDialog("grltheme", "Theme", "grltheme");
			if(file != null) {
				ProgressDialog.Show("");
				try {
					try {
						using(Stream stream = await file.OpenStreamForWriteAsync()) {
							SerializationService.WriteToPackage(ParentModel.DocumentModel.Document.Theme, stream);
						}
					}
					catch(Exception exception) {
						await MessageDialog.ShowMessageAsync(string.Format(LocalizationService.Current.GetString("File", "CantSave", "Can't save file")), exception.Message);
					}
				}
				finally {
					ProgressDialog.Hide();
				}
			}
		}
	}
}
