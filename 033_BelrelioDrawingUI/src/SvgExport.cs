/*
 * Writes one diagram page as an SVG document to a caller-supplied stream. Export does the work
 * synchronously, and ExportAsync runs that same Export as a background operation that yields
 * VoidResult.Instance. Export builds an indented XML writer and opens the root svg element with
 * its namespace declarations and page size. An SvgDrawingContext then renders the page's content
 * into that same writer, and Export closes the element, the document and the writer.
 */
namespace Belrelio.Drawing.UI
{
    using System.IO;
    using System.Xml;

    using Belrelio.Diagrams;
    using Belrelio.Drawing;

    #region Class: SvgExport

    /// <summary>
    /// SVG exporter.
    /// </summary>
    public class SvgExport : ExportBase
    {
        /// <summary>
        /// The returned operation finishes with VoidResult.Instance only after Export has written
        /// the whole page to the stream.
        /// </summary>
        public override IOperationResult<VoidResult> ExportAsync(
            Document document,
            Page page,
            Stream stream,
            bool showWatermark)
        {
            return OperationResult.InBackground(
                () =>
                {
                    this.Export(document, page, stream, showWatermark);
                    return VoidResult.Instance;
                });
        }

        public override void Export(Document document, Page page, Stream stream, bool showWatermark)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            XmlWriter w = XmlWriter.Create(stream, settings);
            w.WriteStartDocument();
            w.WriteStartElement("svg", "http://www.w3.org/2000/svg");
            w.WriteAttributeString("version", "1.1");
            w.WriteAttributeString("baseProfile", "full");
            w.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
            w.WriteAttributeString("xmlns", "ev", null, "http://www.w3.org/2001/xml-events");
            // Width and height are the page size, formatted with the same helper the drawing
            // context exposes for its own numbers.
            w.WriteAttributeString("width", SvgDrawingContext.GetFormatDouble(page.Size.X));
            w.WriteAttributeString("height", SvgDrawingContext.GetFormatDouble(page.Size.Y));

            // The context writes into w, so every element it draws becomes a child of the svg root
            // opened above. Images are placed according to the InpaceImageMode value passed here.
            SvgDrawingContext context = new SvgDrawingContext(
                                                                    w,
                                                                    new ImageAnalyzerProvider(),
                                                                    new FontAnalyzerProvider(),
                                                                    new FakeExportImageProvider(),
                                                                    new DefaultHyperlinkFormatter(),
                                                                    InpaceImageMode.EmbeddInImageTag);

            context.DrawAll(page);
            // Order matters: the root element must be closed before the document end is written.
            w.WriteEndElement();
            w.WriteEndDocument();
            // Close flushes buffered XML to the stream. With these settings CloseOutput keeps its
            // default of false, so the stream itself stays open for the caller.
            w.Close();
        }

        public override string GetFormatName() => "SVG";

        public override string GetDefaultExtension() => "svg";
    }

    #endregion
}
