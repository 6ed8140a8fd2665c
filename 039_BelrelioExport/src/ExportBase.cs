/*
 * Common contract: each exporter writes one document page to a stream.
 */
using Belrelio.Diagrams;
using System.IO;

namespace Belrelio.Export
{
    public abstract class ExportBase
    {
        public abstract void Export(Document document, Page page, Stream stream);
    }
}
