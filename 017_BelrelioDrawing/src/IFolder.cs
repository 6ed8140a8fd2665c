/*
 * Folder with path and name strings that can asynchronously create files.
 */
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
	public interface IFolder
	{
		string Path { get; }
		string DisplayName { get; }
		string FullName { get; }

		Task<IFile> CreateFile(string fileName);
	}
}
