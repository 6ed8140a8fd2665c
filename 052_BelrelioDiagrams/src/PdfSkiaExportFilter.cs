using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Skia;
using Belrelio.Pdf;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Представляет фильтр экспорта диаграммы в PDF-формат в рамках библиотеки SkiaSharp.
    /// </summary>
    public class PdfSkiaExportFilter : IFileExportFilter
    {
        private const string CreatorName = "Grapholite";

        /// <summary>
        /// Инициализирует новый экземпляр класса, экспортирующий страницу.
        /// </summary>
        public PdfSkiaExportFilter(IImageRenderer renderer)
        {
            this.Renderer = renderer;
        }

        /// <summary>
        /// Возвращает отображатель графики.
        /// </summary>
        protected IImageRenderer Renderer { get; }

        /// <summary>
        /// Возвращает строку - расширение по умолчанию для результирующего потока.
        /// </summary>
        public string Extension => "pdf";

        /// <summary>
        /// Возвращает формат файла.
        /// </summary>
        public DrawingExportFormat Format => DrawingExportFormat.Pdf;

        /// <summary>
        /// Записывает графический формат PDF в поток.
        /// </summary>
        /// <param name="document">
        /// Документ, который содержит <paramref name="page"/>.
        /// </param>
        /// <param name="page">
        /// Записываемая страница.
        /// </param>
        /// <param name="parameters">
        /// Параметры экспорта.
        /// </param>
        /// <param name="stream">
        /// Поток, в который записывается страница.
        /// </param>
        public async Task WriteToStream(Document document, Page page, IFileExportParameters parameters, Stream stream)
        {
            // Only the PDF of the whole document is written: the given page and export parameters
            // are not used, so every page of the document ends up in the stream.
            await RenderPdf(document, stream, 4096, Renderer);
        }

        /// <summary>
        /// Each document page becomes one PDF page sized to the page's own dimensions, so pages of
        /// different sizes keep their sizes. The task is already complete when it is returned.
        /// </summary>
        public static Task RenderPdf(Document document, Stream stream, int maxBitmapSize, IImageRenderer renderer)
        {
            SkiaSharp.SKDocumentPdfMetadata metadata = new SkiaSharp.SKDocumentPdfMetadata 
            { 
                Creation = DateTime.Now,
                Creator = CreatorName
            };
            // Disposing the Skia document at the end of the method is what finishes the PDF in the
            // stream, so the stream must stay open until this method returns.
            using var skdocument = SkiaSharp.SKDocument.CreatePdf(stream, metadata);

            foreach (Page page in document.Pages)
            {
                float width = (float)page.Size.X;
                float height = (float)page.Size.Y;
                using (var canvas = skdocument.BeginPage(width, height))
                {
                    SkiaDrawingContext drawingContext = new SkiaDrawingContext(0);
                    drawingContext.StartDraw(canvas);

                    // Layout is refreshed before drawing so that the page is projected with
                    // current element positions.
                    page.LayoutManager.Update();
                    DiagramProjector.Instance.Draw(page, drawingContext);
                    drawingContext.EndDraw();

                    // EndPage must come before the canvas is disposed, because the canvas belongs
                    // to the current Skia page.
                    skdocument.EndPage();
                }
            }

            return Task.FromResult(0);
        }

        private static void AddPdfHyperlink(Element el, PdfFile pdfFile)
        {
        }
    }
}
