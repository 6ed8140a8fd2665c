/*
 * Host file access: open, multi-open and save dialogs, files in local folders, resource files by
 * path, and picture capture as bytes. It also keeps a most-recently-used list, where AddMRUFile
 * returns a token that GetMRUFile later takes. The two Hack methods write given bytes, one through
 * a save dialog and one to an existing file.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Belrelio.Drawing;

public interface IFileSystemProvider
{
    Task<IFile> ShowOpenDialog(string filters);
    Task<IList<IFile>> ShowOpenMultipleDialog(string filters);

    Task<IFile> ShowSaveDialog(string filters, string fileName, string extension
        , IFile suggestedFile = default);
    Task<IFile> GetLocalFile(string fileName, string folderName = default);

    Task<IList<IFile>> GetLocalFiles(string folderName);

    Task<IFile> CreateLocalFile(string fileName, string folderName = default);

    Task DeleteLocalFile(string fileName, string folderName = default);

    Task<IFile> GetResourceFile(string path);

    Task<byte[]> CapturePicture();

    string AddMRUFile(IFile file);
    Task<IFile> GetMRUFile(string token);

    Task<IFile> SaveWithDialogHack(string filters, string fileName, string extension
        , byte[] data);

    Task<IFile> SaveHack(IFile file, byte[] data);
}
