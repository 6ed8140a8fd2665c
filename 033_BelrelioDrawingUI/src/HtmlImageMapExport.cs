/*
 * Writes an HTML page that shows the page as an image with a clickable image map. The element tree
 * is walked from the page down, and every element with a non-empty hyperlink becomes a polygon
 * area over its logical bounds. The image source is ImageString when it is set; otherwise it is a
 * PNG of the page embedded as a base64 data URI. ExportAsync runs the same Export in the
 * background.
 */
using System;
using System.IO;
using Belrelio.Diagrams;
using System.Globalization;
using System.Windows.Browser;
using Belrelio.Drawing.Core;
using Belrelio.Framework;
using Belrelio.Framework.Serialization;
using Belrelio.Drawing.Connections;

namespace Belrelio.Drawing.UI
{
    public class HtmlImageMapExport : ExportBase
    {
        public HtmlImageMapExport(IContainer container)
        {
            Container = container;
        }

        protected IContainer Container { get; private set; }

        public String ImageString { get; set; }

        public override IOperationResult<VoidResult> ExportAsync(Document document, Page page, Stream stream, bool showWatermark)
        {
            return OperationResult.InBackground(
                () =>
                {
                    Export(document, page, stream, showWatermark);
                    return VoidResult.Instance;
                }
            );
        }

        public override void Export(Document document, Page page, Stream stream, bool showWatermark)
        {
            // The writer is flushed at the end but not disposed, so the caller's stream stays
            // open.
            var writer = new StreamWriter(stream);

            writer.Write("<html><head><title>{0}</title></head><body>", HttpUtility.HtmlEncode(page.Name));

            writer.Write("<map name='map'>");
            ExportElement(writer, page);
            writer.Write("</map>");

            writer.Write("<img border='0' src='{0}' usemap='#map'>", GetImage(document, page));
            writer.Write("</body></html>");

            writer.Flush();
        }

        private void ExportElement(StreamWriter writer, IDrawingElement element)
        {
            var hyperlink = element as ISupportHyperlink;
            // The area polygon lists the four corners clockwise from top-left. The custom culture
            // forces a dot as the decimal separator, so a coordinate of 10.5 is never written as
            // 10,5 under other cultures.
            if (hyperlink != null && !hyperlink.Hyperlink.IsEmpty)
            {
                var bounds = Container.Resolve<ITransformer>(element).GetLogicalBounds();
                writer.WriteLine(String.Format(new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = "."} }, "<area shape='polygon' coords='{0},{1},{2},{3},{4},{5},{6},{7}' href=\"{8}\" />",
                    bounds.GetTopLeft().X, bounds.GetTopLeft().Y, bounds.GetTopRight().X, bounds.GetTopRight().Y, bounds.GetBottomRight().X, bounds.GetBottomRight().Y, bounds.GetBottomLeft().X, bounds.GetBottomLeft().Y, HttpUtility.HtmlEncode(Convert.ToString(hyperlink.Hyperlink.Url, CultureInfo.InvariantCulture))));
            }

            // Children are visited after their parent, depth first, so areas appear in tree order.
            var composite = element as ICompositeDrawingElement;
            if (composite != null)
            {
                foreach (var el in composite.Elements)
                {
                    ExportElement(writer, el);
                }
            }
        }

        private String GetImage(Document document, Page page)
        {
            return ImageString ?? GetDefaultImage(document, page);
        }

        /// <summary>
        /// Renders at scale 1 on a white background without a watermark, whatever showWatermark the
        /// export was given, then reads the whole memory stream back from position zero for base64
        /// encoding.
        /// </summary>
        private String GetDefaultImage(Document document, Page page)
        {
            var stream= new MemoryStream();
            new PngExport() { Scale = 1, TransparentBackground = false }.Export(document, page, stream, false);
            stream.Position = 0;

            var bytes = new Byte[stream.Length];
            stream.Read(bytes, 0, (Int32)stream.Length);

            var base64 = Convert.ToBase64String(bytes);
            return "data:image/png;base64," + base64;
        }

        public override String GetFormatName()
        {
            return "HTML";
        }

        public override String GetDefaultExtension()
        {
            return "html";
        }
    }
}
