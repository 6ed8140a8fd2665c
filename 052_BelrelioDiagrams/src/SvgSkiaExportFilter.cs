using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Skia;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Представляет фильтр экспорта диаграммы в SVG-формат в рамках библиотеки SkiaSharp.
    /// </summary>
    public class SvgSkiaExportFilter : IFileExportFilter
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса, экспортирующий страницу.
        /// </summary>
        public SvgSkiaExportFilter(IImageRenderer renderer)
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
        public string Extension => "svg";

        /// <summary>
        /// Возвращает формат файла.
        /// </summary>
        public DrawingExportFormat Format => DrawingExportFormat.Svg;

        /// <summary>
        /// Записывает графический формат SVG в поток.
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
            await RenderSvg(document, page, stream, 4096, Renderer);
        }

        /// <summary>
        /// Writes only the given page; the document argument is unused. The SVG is sized to the
        /// page's own dimensions.
        /// </summary>
        public static Task RenderSvg(Document document, Page page, Stream stream, int maxBitmapSize, IImageRenderer renderer)
        {
            float width = (float)page.Size.X;
            float height = (float)page.Size.Y;

            // Disposing the SVG canvas is what writes the closing markup into the stream, so
            // drawing must finish inside this block.
            using (var canvas = SkiaSharp.SKSvgCanvas.Create(SkiaSharp.SKRect.Create(width, height), stream))
            {
                SkiaDrawingContext drawingContext = new SkiaDrawingContext(0);
                drawingContext.StartDraw(canvas);

                // Layout is refreshed before drawing so that the page is projected with current
                // element positions.
                page.LayoutManager.Update();
                DiagramProjector.Instance.Draw(page, drawingContext);
                drawingContext.EndDraw();
            }

            return Task.FromResult(0);
        }
    }
}
