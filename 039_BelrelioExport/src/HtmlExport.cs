/*
 * Builds an HTML page that shows the page image with a client-side image map over it.
 * ExportElement walks the element tree depth-first. For each element the hyperlink formatter
 * accepts, it writes a polygon area with the formatter's href and mouse handlers. Export wraps
 * those areas in a map and adds an img bound to it, while ExportMap writes the areas alone. The
 * img source is ImageString, or else a PNG rendering of the page embedded as a base64 data URI.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace Belrelio.Export
{
    /// <summary>
    /// Экспорт в формат Html
    /// </summary>
    public class HtmlExport : ExportBase
    {
        /// <summary>
        /// Can be replaced through HyperlinkFormatter; every inclusion decision, link and handler
        /// comes from it.
        /// </summary>
        private IHyperlinkFormatter hyperlinkFormatter = new DefaultHyperlinkFormatter();

        /// <summary>
        /// When non-null, it is HTML-encoded and used as the img src, and no rendering is done.
        /// </summary>
        public string ImageString { get; set; }

        /// <summary>
        /// Получение или установка форматера гиперссылок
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

        public override void Export(Document document, Page page, Stream stream)
        {
            // The writer is flushed but never disposed, so the caller's stream stays open after
            // export.
            StreamWriter writer = new StreamWriter(stream);

            writer.Write("<html><head><title>{0}</title></head><body>", "Page");
            writer.Write("<map name='map'>");
            ExportElement(writer, page);
            writer.Write("</map>");

            writer.Write("<img border='0' src='{0}' usemap='#map'>", WebUtility.HtmlEncode(GetImage(document, page)));

            writer.Write("</body></html>");
            writer.Flush();
        }

        /// <summary>
        /// Writes only the area lines, without the map wrapper or image, for callers that build the
        /// surrounding markup themselves.
        /// </summary>
        public void ExportMap(Document document, Page page, Stream stream)
        {
            StreamWriter writer = new StreamWriter(stream);
            ExportElement(writer, page);
            writer.Flush();
        }

        private void ExportElement(StreamWriter writer, IDrawingElement element)
        {
            // Elements the formatter excludes get no area, yet their children are still visited
            // below.
            if (hyperlinkFormatter.IncludeInMap(element))
            {
                var positionSizeAngle = element.GetBoundingBox();
                // Only the bounding box's location and size are kept, with 0 passed as the third
                // argument; the four corners of the result become the polygon's points.
                var pla = new LogicalBounds(positionSizeAngle.Location, positionSizeAngle.Size, 0);

                var attributes = GetMapAttributes(element);

                // A culture with '.' as its decimal separator writes a coordinate such as 12.5 as
                // 12.5, not 12,5, which would break the comma-separated coords list. The href is
                // encoded here, and the attribute string arrives already encoded.
                writer.WriteLine(string.Format(new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = "." } }, "<area shape='polygon' coords='{0},{1},{2},{3},{4},{5},{6},{7}' href='{8}' {9} />",
                   pla.GetTopLeft().X,
                   pla.GetTopLeft().Y,
                   pla.GetTopRight().X,
                   pla.GetTopRight().Y,
                   pla.GetBottomRight().X,
                   pla.GetBottomRight().Y,
                   pla.GetBottomLeft().X,
                   pla.GetBottomLeft().Y,
                   WebUtility.HtmlEncode(HyperlinkFormatter.FormatHyperlink(element)),
                   attributes
                   ));
            }

            // The recursion writes a parent's area before its children's areas, in element order.
            var composite = element as ICompositeDrawingElement;

            if (composite != null)
            {
                foreach (IDrawingElement item in composite.Elements)
                {
                    ExportElement(writer, item);
                }
            }
        }

        /// <summary>
        /// For a formatter that returns go(1) from OnClick, this yields onclick='go(1)' with a
        /// trailing space. Handlers that return null or empty are left out, so the result may be
        /// empty.
        /// </summary>
        private object GetMapAttributes(IDrawingElement element)
        {
            StringBuilder sb = new StringBuilder();

            AppendAttribute(sb, "onclick", hyperlinkFormatter.OnClick(element));
            AppendAttribute(sb, "onmousedown", hyperlinkFormatter.OnMouseDown(element));
            AppendAttribute(sb, "onmouseup", hyperlinkFormatter.OnMouseUp(element));
            AppendAttribute(sb, "onmouseover", hyperlinkFormatter.OnMouseOver(element));
            AppendAttribute(sb, "onmousemove", hyperlinkFormatter.OnMouseMove(element));
            AppendAttribute(sb, "onmouseout", hyperlinkFormatter.OnMouseOut(element));

            return sb.ToString();
        }

        private void AppendAttribute(StringBuilder sb, string tag, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                sb.Append(tag);
                sb.Append("='");
                sb.Append(WebUtility.HtmlEncode(value));
                sb.Append("' ");
            }
        }

        private string GetImage(Document document, Page page)
        {
            // Only null triggers rendering; any other value, even an empty one, is used as the
            // src.
            return ImageString ?? GetDefaultImage(document, page);
        }

        private string GetDefaultImage(Document document, Page page)
        {
            var msExtract = new MemoryStream();

            var pngExtract = new PngOwnCompressionExport();

            pngExtract.TransparentBackground = false;
            pngExtract.Export(document, page, msExtract);

            // Export leaves the memory stream at its end, so it is rewound before being read back.
            msExtract.Position = 0;

            byte[] buffer = new byte[msExtract.Length];

            // The whole PNG is read in one call into a buffer of the stream's length.
            msExtract.Read(buffer, 0, (int)msExtract.Length);
            string base64Image = Convert.ToBase64String(buffer);

            return "data:image/png;base64," + base64Image;
        }
    }
}
