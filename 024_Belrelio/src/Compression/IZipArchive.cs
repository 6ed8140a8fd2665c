/*
 * Abstracts a zip archive that lists entries, creates them, looks them up by name, and must be
 * disposed.
 */
using System;
using System.Collections.ObjectModel;

namespace Belrelio.Compression;

public interface IZipArchive : IDisposable
{
    ReadOnlyCollection<IZipArchiveEntry> Entries { get; }
    
    IZipArchiveEntry CreateEntry(string entryName, bool withCompression = true);

    IZipArchiveEntry? GetEntry(string entryName);
}
