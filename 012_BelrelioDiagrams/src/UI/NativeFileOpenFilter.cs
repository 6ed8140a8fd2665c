/*
 * Opens the application's own native file type by passing the stream to the injected serialization
 * service's package reader.
 */
using System.IO;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams.UI
{
    public class NativeFileOpenFilter:IFileOpenFilter<Document>
    {
        public NativeFileOpenFilter(SerializationService service)
        {
            SerializationService=service;
        }

        public SerializationService SerializationService
        {
            get;
        }

        public string Extension => "grl";
        public bool IsNativeFormat => true;

        public Document ReadFromStream(Stream stream)
        {
            // The cast assumes the package's root object is a Document; any other root type makes
            // the cast throw.
            return (Document)SerializationService.ReadFromPackage(stream);
        }
    }
}
