/*
 * Wraps a caller's stream in a System.IO.Compression archive through one shared instance, either
 * writing a new archive or reading an existing one.
 */
using System.IO;
using System.IO.Compression;

namespace Belrelio.Compression;

public class ZipFactory
{
    static ZipFactory()
    {
        Current = new();
    }
    
    public static ZipFactory Current { get; }

    public ZipArchive CreateZipArchive(Stream stream)
    {
        return new ZipArchive(stream, ZipArchiveMode.Create);
    }

    public ZipArchive OpenZipArchive(Stream stream)
    {
        // With leaveOpen false, disposing the archive also disposes the stream.
        return new ZipArchive(stream, ZipArchiveMode.Read, false);
    }
}
