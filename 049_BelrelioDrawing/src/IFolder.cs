/*
 * A folder with a path and names that can create a file asynchronously.
 */
using System.Threading.Tasks;

namespace Belrelio.Drawing;

public interface IFolder
{
    string Path { get; }

    string DisplayName { get; }
    string FullName { get; }
    Task<IFile> CreateFile(string fileName);
}
