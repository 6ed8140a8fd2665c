/*
 * Adds a folder selection dialog to the file system provider.
 */
using System.Threading.Tasks;

namespace Belrelio.Drawing;

public interface IFileSystemProvider_Ex : IFileSystemProvider
{
    Task<IFolder> ShowSelectFolderDialog();
}
