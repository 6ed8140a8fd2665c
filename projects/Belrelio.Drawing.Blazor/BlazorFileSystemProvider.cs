using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Belrelio.Drawing.Blazor
{
    /// <summary>
    /// File system registered by the demo environment, which the designer model asks for. The demo
    /// page has no files: every call throws NotImplementedException, as BlazorClipboardProvider's do.
    /// </summary>
    public class BlazorFileSystemProvider : IFileSystemProvider
    {
        /// <summary>
        /// These methods are not async, so each call throws at once instead of returning a faulted
        /// task. Code that holds the task to await later therefore fails at the call itself.
        /// </summary>
        public Task<IFile> ShowOpenDialog(string filters)
        {
            throw new NotImplementedException();
        }

        public Task<IList<IFile>> ShowOpenMultipleDialog(string filters)
        {
            throw new NotImplementedException();
        }

        public Task<IFile> ShowSaveDialog(string filters, string fileName, string extension, IFile suggestedFile = null)
        {
            throw new NotImplementedException();
        }

        public Task<IFile> GetLocalFile(string fileName, string folderName = null)
        {
            throw new NotImplementedException();
        }

        public Task<IList<IFile>> GetLocalFiles(string folderName)
        {
            throw new NotImplementedException();
        }

        public Task<IFile> CreateLocalFile(string fileName, string folderName = null)
        {
            throw new NotImplementedException();
        }

        public Task DeleteLocalFile(string fileName, string folderName = null)
        {
            throw new NotImplementedException();
        }

        public Task<IFile> GetResourceFile(string path)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// CapturePicture has no picture source here either, so it throws like the file calls.
        /// </summary>
        public Task<byte[]> CapturePicture()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// AddMRUFile and the other non-task members throw at the call as well.
        /// </summary>
        public string AddMRUFile(IFile file)
        {
            throw new NotImplementedException();
        }

        public Task<IFile> GetMRUFile(string token)
        {
            throw new NotImplementedException();
        }

        public Task<IFile> SaveWithDialogHack(string filters, string fileName, string extension, byte[] data)
        {
            throw new NotImplementedException();
        }

        public Task<IFile> SaveHack(IFile file, byte[] data)
        {
            throw new NotImplementedException();
        }
    }
}
