/*
 * Wraps a ZipArchive behind IZipArchive, handing out ZipArchiveEntryWrapper objects for created,
 * looked-up and listed entries, and passes disposal through to the archive.
 */
using System;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Linq;

namespace Belrelio.Compression
{
    public class ZipArchiveWrapper : IZipArchive, IDisposable
    {
        ZipArchive zipArchive;
        public ZipArchiveWrapper(ZipArchive zipArchive)
        {
            this.zipArchive = zipArchive;
        }
        IZipArchiveEntry IZipArchive.CreateEntry(string entryName,  bool withCompression)
        {
            // The flag picks one of two framework levels: true gives Optimal, and false stores the
            // data uncompressed.
            return new ZipArchiveEntryWrapper(zipArchive.CreateEntry(entryName, withCompression ? CompressionLevel.Optimal : CompressionLevel.NoCompression));
        }
        IZipArchiveEntry IZipArchive.GetEntry(string entryName)
        {
            var entry = zipArchive.GetEntry(entryName);
            // A missing entry stays null instead of being wrapped.
            return entry == null ? null : new ZipArchiveEntryWrapper(entry);
        }
        public ReadOnlyCollection<IZipArchiveEntry> Entries
        {
            // Each read builds fresh wrappers in a new array, so the collection is a snapshot.
            get { return new ReadOnlyCollection<IZipArchiveEntry>((from e in zipArchive.Entries select new ZipArchiveEntryWrapper(e)).ToArray()); }
        }
        #region IDisposable Members

        void IDisposable.Dispose()
        {
            IDisposable d = zipArchive;
            if (d == null)
                return;
            d.Dispose();
        }

        #endregion
    }
}
