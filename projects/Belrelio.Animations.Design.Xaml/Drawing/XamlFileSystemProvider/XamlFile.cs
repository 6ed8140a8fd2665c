/*
 * Wraps a disk path as an IFile: the name parts are taken from the path once, at construction, and
 * the streams open the file at that path directly.
 */
using System.IO;
using System.Threading.Tasks;
using Belrelio.Drawing;

namespace Belrelio.Drawing.XamlFileSystemProvider
{
    /// <summary>
    /// A file on disk, by its path.
    /// </summary>
    public class XamlFile : IFile
    {
        public XamlFile(string path)
        {
            Path = path;
            // For a path ending in "b.anim", FullName is "b.anim", DisplayName is "b" and
            // Extension is ".anim", with the dot.
            FullName = System.IO.Path.GetFileName(path);
            DisplayName = System.IO.Path.GetFileNameWithoutExtension(path);
            Extension = System.IO.Path.GetExtension(path);
            // The token is the path itself, which is what the provider's MRU lookup reads back.
            Token = path;
        }

        public string Path { get; }

        public string DisplayName { get; }

        public string FullName { get; }

        public string Extension { get; }

        public string Token { get; }

        public Task<Stream> OpenStreamForWriteAsync()
        {
            // File.Create creates the file or truncates an existing one; callers in this code
            // dispose the stream with using.
            return Task.FromResult<Stream>(File.Create(Path));
        }

        public Task<Stream> OpenStreamForReadAsync()
        {
            return Task.FromResult<Stream>(File.OpenRead(Path));
        }
    }
}
