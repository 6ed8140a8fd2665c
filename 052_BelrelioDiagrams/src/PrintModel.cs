/*
 * Prints the open diagram by writing it to a uniquely named PDF in the temp folder and then
 * opening that file by path. Print builds a paginator over the document and prepares it with the
 * container's drawing processor. RenderPdf then draws each paginated page onto a Skia PDF page,
 * scaled from 96-per-inch units to 72-point PDF units.
 */
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Belrelio.Drawing.Skia;
using Belrelio.Pdf;
using SkiaSharp;
using System.IO;

namespace Belrelio.Diagrams
{
    public class PrintModel : ViewModel
    {
        public PrintModel(IContainer container, DesignerModel model)
            : base(container)
        {
            ParentModel = model;
        }

        public DesignerModel ParentModel { get; private set; }

        public void Print()
        {
            string path = Path.GetTempPath();
            // A fresh GUID gives each print its own file name, so repeated prints do not overwrite
            // each other.
            var guid = Guid.NewGuid().ToString().Replace('-', '_');
            string fileName = guid + ".pdf";
            string pdfPath = Path.Combine(path, fileName);

            DocumentPaginator2 paginator = new DocumentPaginator2(ParentModel.DocumentModel.Document);
            // Preparation happens before RenderPdf reads the paginator's Count and calls
            // PrintPage.
            paginator.Prepare(ParentModel.Container.Resolve<IDrawingProcessor>());

            // The using block closes the stream before NavigateToUrl, so the PDF is fully written
            // when it is opened.
            using (var stream = File.Create(pdfPath))
            {
                RenderPdf(ParentModel.DocumentModel.Document, stream, paginator, ParentModel.DocumentModel.DocumentName);
            }
            AvaloniaUtilities.NavigateToUrl(pdfPath);
        }

        private static void RenderPdf(Document document, Stream stream, DocumentPaginator2 paginator, string title)
        {
            // Every output page takes the size of the first document page.
            var size = document.Pages[0].Size;
            var fullRect = new Rectangle2D(Vector2D.Empty, size);

            // 72/96 = 0.75 converts screen units to PDF points; for example, an 800×600 page
            // becomes 600×450.
            double factor = 72.0 / 96.0;

            Vector2D physSize = size * factor;
            Rectangle2D physRect = fullRect * factor;

            // Формат документа в терминах Skia
            SkiaSharp.SKDocumentPdfMetadata metadata = new SkiaSharp.SKDocumentPdfMetadata
            {
                Author = "Grapholite",
                Creation = DateTime.Now,
                Creator = "Grapholite",
                Modified = DateTime.Now,
                Title = title
            };
            using var skDoc = SkiaSharp.SKDocument.CreatePdf(stream, metadata);

            foreach (int pageIndex in GetPagesIndexes(paginator))
            {
                var canvas = skDoc.BeginPage((float)physSize.X, (float)physSize.Y, GraphicsConverters.AsSKRect(physRect));

                // Контекст, в котором создается изображение для последующей вставки в
                // страницу документа
                SkiaDrawingContext drawingContext = new SkiaDrawingContext(1);
                drawingContext.StartDraw(canvas);

                // The same factor scales the drawing so content fills the smaller PDF page.
                // EndTransform must pair with it before EndDraw.
                drawingContext.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(factor, factor)));
                paginator.PrintPage(drawingContext, pageIndex, size, fullRect);
                drawingContext.EndTransform();

                drawingContext.EndDraw();

                skDoc.EndPage();
            }
        }

        private static IEnumerable<int> GetPagesIndexes(DocumentPaginator2 paginator)
        {
            // Yields indices 0 to Count−1; a count of zero writes no pages.
            return Enumerable.Range(0, paginator.Count);
        }
    }
}
