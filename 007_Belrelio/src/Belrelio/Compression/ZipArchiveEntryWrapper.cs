/*
 * Adapts a System.IO.Compression ZipArchiveEntry to IZipArchiveEntry by forwarding each property
 * and Open straight to the wrapped entry, so callers depend on the interface and not on the
 * framework type.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Belrelio.Compression
{
    public class ZipArchiveEntryWrapper : IZipArchiveEntry
    {
        ZipArchiveEntry entry;
        public ZipArchiveEntryWrapper(ZipArchiveEntry entry)
        {
            this.entry = entry;
        }

        #region IZipArchiveEntry Members

        public bool Compressed
        {
            // This is inferred from sizes alone: an entry of 500 bytes stored in 500 bytes reports
            // false, and one stored in 320 bytes reports true.
            get { return entry.CompressedLength != entry.Length; }
        }

        public long CompressedLength
        {
            get { return entry.CompressedLength; }
        }

        public string FullName
        {
            get { return entry.FullName; }
        }

        public DateTimeOffset LastWriteTime
        {
            get { return entry.LastWriteTime;}
        }

        public long Length
        {
            get { return entry.Length; }
        }

        public string Name
        {
            get { return entry.Name; }
        }

        public Stream Open()
        {
            return entry.Open();
        }

        #endregion
    }
}
