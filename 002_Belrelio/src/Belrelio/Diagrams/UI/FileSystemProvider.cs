using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using Belrelio.Drawing;
using Belrelio.Core;
using Android.OS;
using System.Linq;
using Belrelio;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// File system provider.
	/// </summary>
	public partial class FileSystemProvider : IFileSystemProvider
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Belrelio.Diagrams.UI.FileSystemProvider"/> class.
		/// </summary>
		public FileSystemProvider(IContainer container)
		{
			Container = container;
			// LastPath is static, so each new provider resets it to the home folder for every
			// instance.
			LastPath = HomeFolder;
		}
		public IContainer Container { get; }

		/// <summary>
		/// Adds MRUFile.
		/// </summary>
		public string AddMRUFile(IFile file)
		{
            // Nothing is stored here. The path itself serves as the MRU token, which GetMRUFile
            // turns back into a file.
            return file.Path;
		}

		/// <summary>
		/// Capture the picture from camera
		/// </summary>
		public async Task<byte[]> CapturePicture()
		{
			return await CaptureImageActivity.CaptureImage();
		}


		/// <summary>
		/// Creates the local file.
		/// </summary>
		/// <returns>The local file.</returns>
		/// <param name="fileName">File name.</param>
		/// <param name="folderName">Folder name.</param>
		public Task<IFile> CreateLocalFile(string fileName, string folderName = null)
		{
			if (folderName!=null)
			{
				// Only an explicit folder is created on demand. The home folder is assumed to
				// exist already.
				if (!Directory.Exists(folderName)) Directory.CreateDirectory(folderName); 
			}
			// A null folder means the home folder. The file is not created on disk until a stream
			// is opened on it.
			return Task.FromResult<IFile>(new LocalFile(Path.Combine(folderName ?? HomeFolder,fileName)));
		}

		/// <summary>
		/// Deletes the local file.
		/// </summary>
		/// <returns>The local file.</returns>
		/// <param name="fileName">File name.</param>
		/// <param name="folderName">Folder name.</param>
		public Task DeleteLocalFile(string fileName, string folderName = null)
		{
			// Deleting a file that is not there does not throw, because File.Delete ignores
			// missing files.
			File.Delete (Path.Combine(folderName ?? HomeFolder,fileName));
			return Task.FromResult<int>(0);
		}

		/// <summary>
		/// Gets the local file.
		/// </summary>
		/// <returns>The local file.</returns>
		/// <param name="fileName">File name.</param>
		/// <param name="folderName">Folder name.</param>
		public Task<IFile> GetLocalFile(string fileName, string folderName = null)
		{
			return Task.FromResult<IFile>(new LocalFile(Path.Combine(folderName ?? HomeFolder,fileName)));
		}

		/// <summary>
		/// Gets the local files.
		/// </summary>
		/// <returns>The local files.</returns>
		/// <param name="folderName">Folder name.</param>
		public Task<IList<IFile>> GetLocalFiles(string folderName)
		{
			// The listing is materialised at once, so the returned list does not change if the
			// folder does.
			return Task.FromResult<IList<IFile>>( Directory.EnumerateFiles(folderName).Select(f=>new LocalFile(f) as IFile).ToList());
		}

		/// <summary>
		/// Gets the  file.MRUF
		/// </summary>
		/// <returns>The  file.</returns>
		/// <param name="token">Token.</param>
		public Task<IFile> GetMRUFile(string token)
		{
			return Task.FromResult<IFile>(new LocalFile (token));
		}

		/// <summary>
		/// Gets the resource file.
		/// </summary>
		public Task<IFile> GetResourceFile(string path)
		{
			return null;
		}
		public LocalizationService LS {
			get { return LocalizationService.Current; }
		}
		static string LastPath;
		private string HomeFolder
		{
			get {
				var AC = Container.Resolve<IApplicationConstants>();
				// The home folder is the external storage root plus the "RootFolder" application
				// constant. It is worked out again on every access.
				return  Android.OS.Environment.ExternalStorageDirectory + "/" + AC ["RootFolder"];
			}
		}
		/// <summary>
		/// Shows the open dialog.
		/// </summary>
		/// <returns>The open dialog.</returns>
		/// <param name="filters">Filters.</param>
		public async Task<IFile> ShowOpenDialog(string filters)
		{
			// ask for file to open
			var extensions = filters.Split (',');
			var AC = Container.Resolve<IApplicationConstants>();
			// The comma-separated filters become the picker's list of allowed extensions.
			using (var fp = new FilePickerForm (Core.Form.CurrentForm, HomeFolder, false)) {
				fp.FileExtensions = extensions;
				fp.Title = LS ["Gallery_OpenFile"];
				fp.Path = LastPath;
				fp.Error = e => this.ShowError (e);
				// A cancelled picker yields null rather than a file.
				if (await fp.ShowModal ()) {

					// write file
					return new LocalFile (fp.FullFileName);
				} else {
					return null;
				}
			}
		}
		/// <summary>
		/// Shows the error.
		/// </summary>
		public async Task ShowError(Exception ex)
		{
			await Container.Resolve<IMessageDialog>().ShowMessageAsync (ex.Message);
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		public Task<IList<IFile>> ShowOpenMultipleDialog(string filters)
		{
			return null;
		}

		/// <summary>
		/// Shows the save dialog.
		/// </summary>
		/// <param name="filters">Filters.</param>
		/// <param name="fileName">File name.</param>
		/// <param name="extension">Extension.</param>
		public async Task<IFile> ShowSaveDialog (string filters, string fileName, string extension, IFile suggestedFile = null)
		{

			// ask for destination
			var AC = Container.Resolve<IApplicationConstants>();
			var fp = new FilePickerForm (Core.Form.CurrentForm, HomeFolder, true);
			// The save picker ignores the filters argument and offers only the application's own
			// extension. The leading character of the constant, such as the dot in ".ext", is
			// stripped off.
			fp.FileExtensions = new string[]{((string)AC["FileExtension"]).Substring(1)};
			fp.Path = LastPath;
			fp.Title = LS["Designer_SaveAs"];
			fp.FileName = fileName;
			if (await fp.ShowModal ()) {

				// write file
				return new LocalFile(fp.FullFileName);
			} else
				return null;
		}

	}
}
