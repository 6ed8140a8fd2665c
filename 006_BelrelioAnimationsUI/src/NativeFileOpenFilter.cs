/*
 * Opens native documents: it reports extension apha and IsNativeFormat true, and ReadFromStream
 * passes the stream to the SerializationService given at construction.
 */
using System.IO;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Belrelio.Animations.UI
{
    public class NativeFileOpenFilter : IFileOpenFilter<Document>
    {
        public NativeFileOpenFilter(SerializationService service)
        {
            this.SerializationService = service;
        }

        public SerializationService SerializationService { get; }

        public string Extension { get { return "apha"; } }

        public bool IsNativeFormat { get { return true; } }

        public Document ReadFromStream(Stream stream)
        {
            // The package result is cast, so anything other than a Document throws
            // InvalidCastException.
            return (Document)SerializationService.ReadFromPackage(stream);
        }
    }
}
