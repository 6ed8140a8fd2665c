/*
 * Abstract file with asynchronous read and write streams plus path, name, extension and token
 * strings.
 */
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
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
}
