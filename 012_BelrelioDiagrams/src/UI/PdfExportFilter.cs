/*
 * Exports a whole document to PDF by rasterizing each page to a PNG with the injected renderer,
 * adding it as a PDF page and then passing each of the page's elements to AddPdfHyperlink.
 * WriteToStream ignores its page and parameters and caps each bitmap side at 4096 pixels.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Belrelio;
using Belrelio.Drawing;
using Belrelio.Pdf;
using Belrelio.Diagrams.UI;

namespace Belrelio.Diagrams.UI
{
    public partial class PdfExportFilter : IFileExportFilter
    {
        public PdfExportFilter(IImageRenderer renderer)
        {
            Renderer = renderer;
        }

        protected IImageRenderer Renderer { get; }

        public string Extension => "pdf";

        public DrawingExportFormat Format => DrawingExportFormat.Pdf;

        public async Task WriteToStream(Document document, Page page, IFileExportParameters parameters,
            Stream stream)
        {
            await RenderPdf(document, stream, 4096, Renderer);
        }

        public static async Task RenderPdf(Document document, Stream stream, int maxBitmapSize, IImageRenderer renderer)
        {
            var pdfFile = new PdfFile("");
            foreach (var p in document.Pages)
            {
                // The layout is refreshed before the page size is read and the page is drawn.
                p.LayoutManager.Update();
                var imageStream = new MemoryStream();
                double dpi = 300;
                // The scale aims at 300 dpi but shrinks so that neither bitmap side exceeds
                // maxBitmapSize. For example, a 2000×1000 page with 4096 gives min(3.125, 2.048,
                // 4.096) = 2.048, so the dpi becomes about 196.6 and the bitmap 4096×2048.
                var scale = Math.Min(dpi / 96.0, Math.Min(maxBitmapSize / p.Size.X, maxBitmapSize / p.Size.Y));
                dpi = 96 * scale;

                int width = (int)(p.Size.X * scale);
                int height = (int)(p.Size.Y * scale);

                await renderer.RenderImage(context =>
                    {
                        var s = (float)(scale * 96 / dpi);
                        context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(s, s)));
                        DiagramProjector.Instance.Draw(p, context, null);
                        context.EndTransform();
                    }, imageStream, BitmapFormat.Png, dpi, width, height, false
                ).ConfigureAwait(false);
                // The bitmap goes on a page of the diagram's unscaled size, together with the
                // effective dpi computed above.
                pdfFile.NewPage(imageStream, p.Size.X, p.Size.Y, dpi);

                foreach (var e in p.Elements)
                {
                    AddPdfHyperlink(e, pdfFile);
                }
            }

            // All pages are buffered in pdfFile and written to the stream only at the end.
            pdfFile.WriteToStream(stream);
        }
    }
}
