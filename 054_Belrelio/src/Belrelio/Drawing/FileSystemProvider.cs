/*
 * Adapts the storage provider of a top-level window to the application's own file abstractions. It
 * covers open and save pickers, a per-user data folder, bundled gallery resources and recent-file
 * tokens. Each storage item is wrapped in one of the nested IFile or IFolder classes, which expose
 * names and paths and open streams on demand. Local files live under a "Grapholite" folder inside
 * the local application data directory, found again on every call by scanning folder contents for
 * exact names. Picker errors are shown through a message dialog resolved from the container, and
 * the caller receives null.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Media.Imaging;
using Avalonia.Platform.Storage;
using Avalonia.Platform;

namespace Belrelio.Drawing
{
    public class FileSystemProvider : IFileSystemProvider, IFileSystemProvider_Ex
    {
        /// <summary>
        /// Wraps a file from the platform storage provider; the path is the URI's local path.
        /// </summary>
        public class XamlFile : IFile
        {
            /// <summary>
            /// Names come from the storage item's Name: "Plan.grl" gives DisplayName "Plan",
            /// FullName "Plan.grl" and Extension ".grl" with its leading dot, while Path is the
            /// local file-system form of the item's URI.
            /// </summary>
            public XamlFile(IStorageFile systemFile)
            {
                SystemFile = systemFile;                
                Path = systemFile.Path.LocalPath;
                DisplayName = System.IO.Path.GetFileNameWithoutExtension(systemFile.Name);
                FullName = systemFile.Name;                
                Extension = System.IO.Path.GetExtension(systemFile.Name);

                Token = "";
            }

            public IStorageFile SystemFile { get; }

            #region IFile Members

            public string Path { get; }

            public string Extension { get; }

            public string DisplayName { get; }

            public string FullName { get; }

            public string Token { get; internal set; }

            public async Task<Stream> OpenStreamForWriteAsync()
            {
                // Each call opens a new stream on the storage item, and disposing it is left to
                // the caller.
                return await SystemFile.OpenWriteAsync();
            }

            public async Task<Stream> OpenStreamForReadAsync()
            {                
                return await SystemFile.OpenReadAsync();
            }

            #endregion
        }

        /// <summary>
        /// Wraps a bare file-system path instead of a storage item, so a path stored as a
        /// recent-file token can be reopened without a picker.
        /// </summary>
        public class XamlPathFile : IFile
        {
            public XamlPathFile(string path)
            {
                Path = path;

                DisplayName = System.IO.Path.GetFileNameWithoutExtension(path);
                Extension = System.IO.Path.GetExtension(path);
                FullName = System.IO.Path.GetFileName(path);
            }
            #region IFile Members

            public string DisplayName { get; }

            public string Extension { get; }

            public string FullName { get; }

            public string Path { get; }

            /// <summary>
            /// The token is the path itself, which is what lets AddMRUFile and GetMRUFile
            /// round-trip a file through it.
            /// </summary>
            public string Token
            {
                get { return Path; }
            }

            public Task<Stream> OpenStreamForReadAsync()
            {
                // FileMode.Open throws when the file is gone, so a stale recent-file path fails
                // here on read rather than when the wrapper is built.
                return Task.FromResult((Stream)new FileStream(Path, FileMode.Open));
            }

            public Task<Stream> OpenStreamForWriteAsync()
            {
                // File.Create creates the file or truncates an existing one, so writing always
                // starts from an empty file.
                return Task.FromResult((Stream)File.Create(Path));
            }

            #endregion
        }

        public class XamlFolder : IFolder
        {
            public XamlFolder(IStorageFolder systemFolder)
            {
                SystemFolder = systemFolder;
                // Unlike XamlFile, Path here is the URI's AbsolutePath, which keeps URI escaping
                // (a space appears as %20).
                Path = systemFolder.Path.AbsolutePath;
                DisplayName = systemFolder.Name;                
                FullName = systemFolder.Name;
            }

            public IStorageFolder SystemFolder { get; }

            #region IFolder Members

            public string Path { get; }

            public string DisplayName { get; }

            public string FullName { get; }

            public async Task<IFile> CreateFile(string fileName)
            {
                // A null result from the storage folder is turned into an exception, so callers
                // never get a wrapper around a missing file.
                if (await SystemFolder.CreateFileAsync(fileName) is not { } file)
                    throw new Exception();
                
                return new XamlFile(file);
            }

            #endregion
        }

        public class ResourceFile : IFile
        {
            /// <summary>
            /// Names are built from the arguments, not from the URI: name "Flowchart" with
            /// extension "grl" gives FullName and Path "Flowchart.grl", and Extension here has no
            /// leading dot.
            /// </summary>
            public ResourceFile(Uri uri, string name, string extension)
            {
                this.uri = uri;
                DisplayName = name;
                Extension = extension;
                FullName = DisplayName + "." + Extension;
                Path = FullName;
            }

            #region IFile Members

            public string DisplayName { get; }

            public string Extension { get; }

            public string FullName { get; }

            public string Path { get; }

            public string Token
            {
                get { return Path; }
            }

            private Uri uri;

            public Task<Stream> OpenStreamForReadAsync()
            {
                // Load resource in memory to simplify access api

                var resource = AssetLoader.Open(uri, null);
                // Copying into a MemoryStream gives readers a seekable stream whose lifetime does
                // not depend on the asset loader's stream.
                byte[] buffer = new byte[resource.Length];

                resource.Read(buffer, 0, buffer.Length);

                return Task.FromResult((Stream)new MemoryStream(buffer));
            }

            public Task<Stream> OpenStreamForWriteAsync()
            {
                throw new NotImplementedException();
            }

            #endregion
        }

        private string resourceFileFormat;
        private TopLevel topLevel;

        /// <summary>
        /// TemplatesResourcePath needs a {0} slot, which GetResourceFile fills with the resource
        /// name. The top level supplies the StorageProvider that every dialog and local-folder
        /// lookup goes through.
        /// </summary>
        public FileSystemProvider(TopLevel topLevel, IContainer container, string resourceFileFormat = "ms-appx:///GalleryDiagrams/{0}.grl", string applicationFolder = @"Belrelio\Grapholite", string templatesResourcePath = "avares://Belrelio.Diagrams.Avalonia/Assets/GalleryDiagrams/{0}.grl", string resourceExtension = "grl")
        {
            Container = container;
            this.resourceFileFormat = resourceFileFormat;
            ApplicationFolder = applicationFolder;
            TemplatesResourcePath = templatesResourcePath;
            ResourceExtension = resourceExtension;
            this.topLevel = topLevel;
        }

        #region IFileSystemProvider Members
        public IContainer Container { get; }

        public string ApplicationFolder { get; }

        public string TemplatesResourcePath { get; }

        public string ResourceExtension { get; }

        public async Task<IFile> ShowOpenDialog(string filters)
        {
            try
            {
                var provider = topLevel.StorageProvider;

                // filters is a comma-separated list of extensions without dots, so "grl,xml"
                // becomes two file types matching "*.grl" and "*.xml". Only the first picked file
                // is wrapped, and an empty result from a cancelled picker gives null.
                IReadOnlyList<IStorageFile> files = 
                    await provider.OpenFilePickerAsync(new FilePickerOpenOptions()
                {
                    Title = "Open Diagram",
                    AllowMultiple = false,                    
                    FileTypeFilter = filters.Split(',').Select(ext => new FilePickerFileType(ext) { Patterns = ["*." + ext] }).ToList()
                    });

                if (files.Count >= 1)
                {
                    return new XamlFile(files[0]);
                }
                return null;

            } catch (Exception ex)
            {
                // Errors are shown to the user and returned as null, so a caller sees a failure
                // the same way as a cancellation.
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(ex.Message);
                return null;
            }
        }

        public async Task<IList<IFile>> ShowOpenMultipleDialog(string filters)
        {
            throw new NotImplementedException();
        }

        public async Task<IFile> ShowSaveDialog(string filters, string fileName, string extension, IFile suggestedFile = null)
        {
            try
            {
                var provider = topLevel.StorageProvider;

                // Filters use the same comma-separated form as ShowOpenDialog. The picker itself
                // asks before overwriting an existing file, and a null result means the user
                // cancelled.
                var file = await provider.SaveFilePickerAsync(new FilePickerSaveOptions()
                {
                    Title = "Save File",
                    DefaultExtension = extension,
                    SuggestedFileName = fileName,
                    ShowOverwritePrompt = true,
                    FileTypeChoices = filters.Split(',').Select(ext => new FilePickerFileType(ext) { Patterns = ["*." + ext] }).ToList()
                });

                if (file != null)
                {
                    return new XamlFile(file);
                }
                return null;

            }
            catch (Exception ex)
            {
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(ex.Message);
                return null;
            }
        }

        public async Task<IFolder> ShowSelectFolderDialog()
        {
            throw new NotImplementedException();
        }

        private async Task<IStorageFolder> GetLocalFolder(string folderName, bool createIfNotExists)
        {
            // The search starts at the per-user local application data directory; if the storage
            // provider cannot map that path to a folder, the call throws.
            var rootFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            var rootFolder = await topLevel.StorageProvider.TryGetFolderFromPathAsync(rootFolderPath)
                ?? throw new InvalidOperationException();

            // The application folder is created when absent even for lookups that pass false, so
            // createIfNotExists only governs the named subfolder.
            var applicationFolder = await FindFolder("Grapholite", true, rootFolder)
                ?? throw new InvalidOperationException();

            // A null, empty or whitespace name selects the application folder itself.
            if (string.IsNullOrWhiteSpace(folderName))
            {
                return applicationFolder;
            }
            // This returns null when the subfolder is missing and createIfNotExists is false,
            // which the read and delete callers check for.
            return await FindFolder(folderName, createIfNotExists, applicationFolder);

        }

        /// <summary>
        /// Scans only the direct children and takes the first item whose name matches exactly, case
        /// included. An item of that name that is a file gives null, and a blank name returns null
        /// without scanning.
        /// </summary>
        private static async Task<IStorageFolder> FindFolder(string folderName, bool createIfNotExists, IStorageFolder folder)
        {
            IStorageFolder resultFolder = null;
            if (!string.IsNullOrWhiteSpace(folderName))
            {
                await foreach(var item in folder.GetItemsAsync())
                {
                    if(item.Name == folderName)
                    {
                        resultFolder = item as IStorageFolder;
                        break;
                    }
                }
                // Creation happens only after a full scan found no matching folder.
                if (resultFolder == null && createIfNotExists)
                {
                    resultFolder = await folder.CreateFolderAsync(folderName);
                }
            }

            return resultFolder;
        }

        /// <summary>
        /// Returns null when either the subfolder or the file is absent, and the file name must
        /// match exactly, extension included.
        /// </summary>
        public async Task<IFile> GetLocalFile(string fileName, string folderName = null)
        {
            var folder = await GetLocalFolder(folderName, false);
            if (folder != null)
            {
                var file = await FindFileInFolder(fileName, folder);
                if (file != null)
                {
                    return new XamlFile(file);
                }

            }

            return null;
        }

        /// <summary>
        /// Uses the same first-exact-match scan as FindFolder but for files; an item of that name
        /// that is a folder gives null.
        /// </summary>
        private static async Task<IStorageFile> FindFileInFolder(string fileName, IStorageFolder folder)
        {
            IStorageFile systemFile = null;
            await foreach (var item in folder.GetItemsAsync())
            {
                if (item.Name == fileName)
                {
                    systemFile = item as IStorageFile;
                    break;
                }
            }
            return systemFile;
        }

        public async Task<IFile> CreateLocalFile(string fileName, string folderName = null)
        {
            // Passing true makes the lookup create the subfolder when needed, so the new file is
            // always placed inside it.
            var folder = await GetLocalFolder(folderName, true);

            return new XamlFile(await folder.CreateFileAsync(fileName));
        }

        public async Task DeleteLocalFile(string fileName, string folderName = null)
        {
            // If the folder or the file is missing, the deletion quietly does nothing.
            var folder = await GetLocalFolder(folderName, false);
            if (folder != null)
            {
                var file = await FindFileInFolder(fileName, folder);
                if (file != null)
                {
                    await file.DeleteAsync();
                }
            }
        }

        public async Task<IList<IFile>> GetLocalFiles(string folderName)
        {
            var folder = await GetLocalFolder(folderName, false);
            if (folder != null)
            {
                List<IStorageFile> files = new List<IStorageFile>();
                // Only direct file children are collected; subfolders are skipped and not
                // searched. A missing folder gives an empty list rather than null.
                await foreach (var item in folder.GetItemsAsync())
                {
                    if(item is IStorageFile file)
                    {
                        files.Add(file);
                    }
                }
                return files.Select(f => (IFile)new XamlFile(f)).ToList();
            }
            return new List<IFile>();
        }

        public Task<IFile> GetResourceFile(string fileName)
        {
            return Task.FromResult((IFile)new ResourceFile(new Uri(string.Format(TemplatesResourcePath, fileName)), fileName, ResourceExtension));
        }        

        public async Task<byte[]> CapturePicture()
        {
            throw new NotImplementedException();
        }
        #endregion

        #region IFileSystemProvider_Ex Members

        /// <summary>
        /// The recent-file token is just the file's path, and GetMRUFile reverses it by wrapping
        /// that path in a XamlPathFile. A token therefore stays usable only while the file remains
        /// at that path.
        /// </summary>
        public string AddMRUFile(IFile file)
        {
            return file.Path;
        }

        public Task<IFile> GetMRUFile(string token)
        {
            return Task.FromResult((IFile)new XamlPathFile(token));
        }

        public Task<IFile> SaveWithDialogHack(string filters, string fileName, string extension, byte[] data)
        {
            throw new NotImplementedException();
        }

        public Task<IFile> SaveHack(IFile file, byte[] data)
        {
            throw new NotImplementedException();
        }
        #endregion
    }

}
