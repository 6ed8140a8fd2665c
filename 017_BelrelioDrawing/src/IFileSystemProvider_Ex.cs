/*
 * Extends the file system provider with an asynchronous folder-selection dialog.
 */
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
    public interface IFileSystemProvider_Ex : IFileSystemProvider
	{
		Task<IFolder> ShowSelectFolderDialog();
	}
}
