// Stand-in for Java's java.io.File (Mono.Android's Java.IO.File): a path on the host's file system.
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        readonly string path;

        public File(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// The folder at path, made if it does not exist yet (as Android makes an app's folders).
        /// </summary>
        internal static File Folder(string path)
        {
            Directory.CreateDirectory(path);
            return new File(path);
        }

        public string AbsolutePath { get { return System.IO.Path.GetFullPath(path); } }

        public override string ToString()
        {
            return path;
        }
    }
}
