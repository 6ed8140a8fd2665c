/*
 * Wraps a file-system path as an IFile: the names are derived from the path, and the path doubles
 * as the token.
 */
using System.IO;
using System.Threading.Tasks;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    public class LocalFile : IFile
    {
        public LocalFile(string name)
        {
            Path = name;
        }

        /// <summary>
        /// For "/x/Diagrams/plan.xml", DisplayName is "plan", Extension ".xml" and FullName
        /// "plan.xml".
        /// </summary>
        public string DisplayName
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(Path); }
        }

        public string Extension
        {
            get { return System.IO.Path.GetExtension(Path); }
        }

        public string FullName
        {
            get
            {
                return System.IO.Path.GetFileName(Path);
            }
        }

        public string Path { get; }

        public string Token
        {
            get { return Path; }
        }

        public Task<Stream> OpenStreamForReadAsync()
        {
            return Task.FromResult((Stream)File.OpenRead(Path));
        }

        public Task<Stream> OpenStreamForWriteAsync()
        {
            var s = File.OpenWrite(Path);
            // OpenWrite keeps existing content, so the length is reset to zero; otherwise a
            // shorter save would leave old bytes at the end.
            s.SetLength(0L);

            return Task.FromResult((Stream)s);
        }
    }
}
