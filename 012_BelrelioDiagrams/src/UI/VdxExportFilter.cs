/*
 * Writes a single page as an indented Visio XML document: a geometry converter built from the page
 * size feeds a VdxDrawingContext, and VdxExporter drives that context through the XmlWriter.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Svg;
using Belrelio.Diagrams.Visio;

namespace Belrelio.Diagrams.UI
{
    public class VdxExportFilter : IFileExportFilter
    {
        private Func<ITextMeasure> createTextMeasure;

        public VdxExportFilter(Func<ITextMeasure> createTextMeasure)
        {
            this.createTextMeasure = createTextMeasure;
        }

        public string Extension => "vdx";

        public DrawingExportFormat Format => DrawingExportFormat.Visio;

        public Task WriteToStream(Document document, Page page, IFileExportParameters parameters, Stream stream)
        {
            var measure = createTextMeasure();
            var settings = new XmlWriterSettings() { Indent = true };

            // Disposing the writer at the end of the using block flushes the XML into the stream
            // before the task is returned.
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                // For a page 827 units wide, the second argument is 21 / 2.54 / 827 ≈ 0.01. The
                // page height is passed alongside it.
                var converter = new VdxExportGeometryConverter(page.Size.Y, 21 / 2.54 / page.Size.X);
                var context = new VdxDrawingContext(writer, new ImageAnalyzerProvider(), measure, converter);

                VdxExporter.ExportDocument(writer, context, page);
            }

            return Task.FromResult(0);
        }
    }
}
