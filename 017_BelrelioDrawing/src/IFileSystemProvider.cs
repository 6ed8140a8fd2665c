/*
 * File access contract: open and save dialogs, local and resource files, picture capture, and
 * saving raw bytes with or without a dialog.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
	public interface IFileSystemProvider
	{
		Task<IFile> ShowOpenDialog(string filters);
		Task<IList<IFile>> ShowOpenMultipleDialog(string filters);
		Task<IFile> ShowSaveDialog(string filters, string fileName, string extension, IFile suggestedFile = null);
		
		Task<IFile> GetLocalFile(string fileName, string folderName = null);
		Task<IList<IFile>> GetLocalFiles(string folderName);
		
		Task<IFile> CreateLocalFile(string fileName, string folderName = null);
		Task DeleteLocalFile(string fileName, string folderName = null);
		
		Task<IFile> GetResourceFile(string path);

        Task<byte[]> CapturePicture();

        /// <summary>
        /// AddMRUFile returns a string, and GetMRUFile takes a string token to get an IFile back.
        /// </summary>
        string AddMRUFile(IFile file);
        Task<IFile> GetMRUFile(string token);

        Task<IFile> SaveWithDialogHack(string filters, string fileName, string extension, byte[] data);
        Task<IFile> SaveHack(IFile file, byte[] data);
	}
}
