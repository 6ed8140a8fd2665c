/*
 * Describes one archive entry's names, sizes, compression flag and write time, and opens a stream
 * over its contents.
 */
using System;
using System.IO;

namespace Belrelio.Compression;

public interface IZipArchiveEntry
{
    public bool Compressed { get; }
    
    public long CompressedLength { get; }
    
    public string FullName { get; }
    
    public DateTimeOffset LastWriteTime { get; }
    
    public long Length { get; }
    
    public string Name { get; }

    public Stream Open();
}
