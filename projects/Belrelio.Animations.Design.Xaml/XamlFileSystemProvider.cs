/*
 * Implements the engine's file system on the desktop. Dialogs return XamlFile wrappers, or null on
 * cancel. Local files live under a per-application folder in local application data, with
 * subfolders created on demand. Resource samples are copied out of the application's resources
 * into a "resources" subfolder so they open as ordinary files. MRU tokens are plain paths, and the
 * save helpers write a byte array to a file chosen by dialog or given by the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Belrelio.Drawing;
using Belrelio.Drawing.XamlFileSystemProvider;
using Microsoft.Win32;

namespace Belrelio
{
    /// <summary>
    /// Files for the WPF programs: open and save dialogs, local files under the user's application data folder
    /// of the application, and resource files (samples) from a pack URI format.
    /// </summary>
    public class XamlFileSystemProvider : IFileSystemProvider
    {
        /// <summary>
        /// Root of the local files, fixed at construction; LocalPath creates it and any subfolder
        /// as needed.
        /// </summary>
        private readonly string localFolder;
        private readonly string resourceFormat;
        private readonly string extension;

        /// <param name="applicationName">Name of the folder of the local files.</param>
        /// <param name="resourceFormat">Pack URI of a resource file, {0} being its name.</param>
        /// <param name="extension">Extension of the documents, without the dot.</param>
        public XamlFileSystemProvider(string applicationName, string resourceFormat, string extension)
        {
            localFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), applicationName);
            this.resourceFormat = resourceFormat;
            this.extension = extension;
        }

        /// <summary>
        /// Builds a single-entry dialog filter whose description and pattern are the same. Null or
        /// empty filters fall back to the document extension, so "anim" gives "*.anim|*.anim";
        /// filters is used as a bare extension without the dot.
        /// </summary>
        private string Filter(string filters)
        {
            string ext = string.IsNullOrEmpty(filters) ? extension : filters;
            return $"*.{ext}|*.{ext}";
        }

        private string LocalPath(string fileName, string folderName)
        {
            // A null folderName means the root folder; CreateDirectory runs on every call and does
            // nothing when the folder already exists.
            string folder = folderName == null ? localFolder : Path.Combine(localFolder, folderName);
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, fileName);
        }

        public Task<IFile> ShowOpenDialog(string filters)
        {
            var dialog = new OpenFileDialog { Filter = Filter(filters) };
            // Cancelling gives a null file rather than an exception.
            return Task.FromResult<IFile>(dialog.ShowDialog() == true ? new XamlFile(dialog.FileName) : null);
        }

        public Task<IList<IFile>> ShowOpenMultipleDialog(string filters)
        {
            var dialog = new OpenFileDialog { Filter = Filter(filters), Multiselect = true };
            // Cancelling gives null, not an empty list.
            IList<IFile> files = dialog.ShowDialog() == true ? dialog.FileNames.Select(f => (IFile)new XamlFile(f)).ToList() : null;
            return Task.FromResult(files);
        }

        public Task<IFile> ShowSaveDialog(string filters, string fileName, string extension, IFile suggestedFile = null)
        {
            // The extension parameter hides the field here and serves only as the dialog's default
            // extension.
            var dialog = new SaveFileDialog { Filter = Filter(filters), FileName = fileName, DefaultExt = extension };
            return Task.FromResult<IFile>(dialog.ShowDialog() == true ? new XamlFile(dialog.FileName) : null);
        }

        public Task<IFile> GetLocalFile(string fileName, string folderName = null)
        {
            string path = LocalPath(fileName, folderName);
            // Only existing files are returned; CreateLocalFile yields a file that need not exist
            // yet.
            return Task.FromResult<IFile>(File.Exists(path) ? new XamlFile(path) : null);
        }

        public Task<IList<IFile>> GetLocalFiles(string folderName)
        {
            // Goes through LocalPath with a placeholder name only to resolve and create the
            // folder; the listing includes every file there, not only documents.
            string folder = Path.GetDirectoryName(LocalPath("x", folderName));
            IList<IFile> files = Directory.GetFiles(folder).Select(f => (IFile)new XamlFile(f)).ToList();
            return Task.FromResult(files);
        }

        public Task<IFile> CreateLocalFile(string fileName, string folderName = null)
        {
            return Task.FromResult<IFile>(new XamlFile(LocalPath(fileName, folderName)));
        }

        public Task DeleteLocalFile(string fileName, string folderName = null)
        {
            // File.Delete does not throw when the file is missing.
            File.Delete(LocalPath(fileName, folderName));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Copies the resource into a local file, so it opens like any other file.
        /// </summary>
        public async Task<IFile> GetResourceFile(string path)
        {
            // Fills the name into the pack URI format; a null stream info ends here without
            // writing a local file.
            var info = Application.GetResourceStream(new Uri(string.Format(resourceFormat, path), UriKind.Relative));
            if (info == null)
                return null;
            // Since the write stream comes from File.Create, each call overwrites the copy. For
            // path "intro" with extension "anim", the copy is "resources\intro.anim" under the
            // local folder.
            IFile file = await CreateLocalFile(path + "." + extension, "resources");
            using (var target = await file.OpenStreamForWriteAsync())
            {
                await info.Stream.CopyToAsync(target);
            }
            return file;
        }

        /// <summary>
        /// No camera here.
        /// </summary>
        public Task<byte[]> CapturePicture()
        {
            return Task.FromResult<byte[]>(null);
        }

        /// <summary>
        /// The MRU token is the full path, and GetMRUFile turns it back into a file only while that
        /// file still exists.
        /// </summary>
        public string AddMRUFile(IFile file)
        {
            return file.Path;
        }

        public Task<IFile> GetMRUFile(string token)
        {
            return Task.FromResult<IFile>(File.Exists(token) ? new XamlFile(token) : null);
        }

        public async Task<IFile> SaveWithDialogHack(string filters, string fileName, string extension, byte[] data)
        {
            // A cancelled dialog returns null and writes nothing.
            var file = await ShowSaveDialog(filters, fileName, extension);
            return file == null ? null : await SaveHack(file, data);
        }

        public async Task<IFile> SaveHack(IFile file, byte[] data)
        {
            // The stream comes from File.Create, so an existing file is replaced rather than
            // appended to.
            using (var stream = await file.OpenStreamForWriteAsync())
            {
                await stream.WriteAsync(data, 0, data.Length);
            }
            return file;
        }
    }
}
