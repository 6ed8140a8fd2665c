using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Belrelio.Compression
{
    /// <summary>
    /// A zip file of named parts over the core's ZipFactory. Written parts are kept in memory and
    /// stored in the archive on Dispose, so several parts may be open for writing at once (the
    /// serializer saves blobs while content.xml is still being written).
    /// </summary>
    public class ZipPackage : IDisposable
    {
        private readonly ZipArchive archive;
        private readonly List<Tuple<string, bool, MemoryStream>> written = new List<Tuple<string, bool, MemoryStream>>();

        private ZipPackage(ZipArchive archive)
        {
            this.archive = archive;
        }

        /// <summary>
        /// Starts a new package that is written to the stream on Dispose.
        /// </summary>
        public static ZipPackage Create(Stream stream)
        {
            return new ZipPackage(ZipFactory.Current.CreateZipArchive(stream));
        }

        /// <summary>
        /// Opens a package for reading.
        /// </summary>
        public static ZipPackage Open(Stream stream)
        {
            return new ZipPackage(ZipFactory.Current.OpenZipArchive(stream));
        }

        /// <summary>
        /// Returns the stream to write the part into; compressed false stores it as is.
        /// </summary>
        public Stream WriteFile(string name, bool compressed)
        {
            var stream = new MemoryStream();
            written.Add(Tuple.Create(name, compressed, stream));
            return stream;
        }

        /// <summary>
        /// Returns the part's data in a seekable stream, so its Length can be read.
        /// </summary>
        public Stream ReadFile(string name)
        {
            var entry = archive.GetEntry(name);
            if (entry == null)
                throw new FileNotFoundException("The package has no part " + name, name);
            var result = new MemoryStream();
            using (var stream = entry.Open())
            {
                stream.CopyTo(result);
            }
            result.Position = 0;
            return result;
        }

        public void Dispose()
        {
            foreach (var file in written)
            {
                var entry = archive.CreateEntry(file.Item1, file.Item2 ? CompressionLevel.Optimal : CompressionLevel.NoCompression);
                using (var stream = entry.Open())
                {
                    // ToArray still works when the writer has closed the memory stream.
                    var data = file.Item3.ToArray();
                    stream.Write(data, 0, data.Length);
                }
            }
            written.Clear();
            archive.Dispose();
        }
    }
}
