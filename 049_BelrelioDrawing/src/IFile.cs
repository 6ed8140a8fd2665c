/*
 * A file handle giving asynchronous read and write streams, plus its path, names, extension and
 * token.
 */
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Drawing;

public interface IFile
{
    Task<Stream> OpenStreamForWriteAsync();
    Task<Stream> OpenStreamForReadAsync();
    string Path { get; }
    string DisplayName { get; }
    string FullName { get; }
    string Extension { get; }
    string Token { get; }
}
