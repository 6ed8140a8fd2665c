/*
 * Writes a page as an SVG document sized to the page. The drawing itself is produced by
 * SvgDrawingContext.DrawAll, which is given this exporter's hyperlink formatter.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using System.IO;
using System.Xml;

namespace Belrelio.Export
{
    /// <summary>
    /// Экспорт в формат svg
    /// </summary>
    public class SvgExport : ExportBase
    {
        /// <summary>
        /// Получить или установить форматер гиперссылок
        /// </summary>
        public IHyperlinkFormatter HyperlinkFormatter
        {
            get
            {
                return hyperlinkFormatter;
            }
            set
            {
                hyperlinkFormatter = value;
            }
        }

        private IHyperlinkFormatter hyperlinkFormatter = new DefaultHyperlinkFormatter();

        public override void Export(Document document, Page page, Stream stream)
        {
            var settings = new XmlWriterSettings();
            settings.Indent = true;

            var writer = XmlWriter.Create(stream, settings);
            writer.WriteStartDocument();

            writer.WriteStartElement("svg", @"http://www.w3.org/2000/svg");
            writer.WriteAttributeString("version", "1.1");
            writer.WriteAttributeString("baseProfile", "full");
            // Declares the xlink and ev prefixes on the root element, so nested content can use
            // them without declaring them again.
            writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
            writer.WriteAttributeString("xmlns", "ev", null, "http://www.w3.org/2001/xml-events");

            // Formatted by the same helper the drawing context offers for its own numbers.
            writer.WriteAttributeString("width", SvgDrawingContext.GetFormatDouble(page.Size.X));
            writer.WriteAttributeString("height", SvgDrawingContext.GetFormatDouble(page.Size.Y));

            var context = new SvgDrawingContext(writer, new ImageAnalyzerProvider(), new FixedDrawingProcessor(), new FakeExportImageProvider(), hyperlinkFormatter, InpaceImageMode.External);
            context.DrawAll(page);

            writer.WriteEndElement();

            writer.WriteEndDocument();
            // Closing flushes the writer; since CloseOutput keeps its default of false, the
            // caller's stream stays open.
            writer.Close();
        }
    }
}
