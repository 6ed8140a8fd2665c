/*
 * Reads a document of one file extension from a stream and reports whether that format is native.
 */
using System.IO;

namespace Belrelio.Drawing.UI
{
    public interface IFileOpenFilter<TDocument>
    {
        string Extension { get; }

        bool IsNativeFormat { get; }

        TDocument ReadFromStream(Stream stream);
    }
}
