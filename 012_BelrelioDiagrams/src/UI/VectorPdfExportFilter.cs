using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Belrelio.Drawing;
using Belrelio.Drawing.Pdf;

namespace Belrelio.Diagrams.UI
{
    public partial class VectorPdfExportFilter : IFileExportFilter
    {
        public VectorPdfExportFilter(IDrawingProcessor processor, IImageRenderer renderer)
        {
            Processor = processor;
            Renderer = renderer;
        }

        protected IImageRenderer Renderer { get; }

        protected IDrawingProcessor Processor { get; }


        public string Extension
        {
            get { return "pdf"; }
        }

        public DrawingExportFormat Format
        {
            get { return DrawingExportFormat.Pdf; }
        }

        public async Task WriteToStream(Document document, Page page, IFileExportParameters parameters, Stream stream)
        {
            // 4096 is passed as the bitmap size cap; the page and parameters arguments are not
            // used, and every page is exported.
            await RenderPdf(document, stream, 4096, Processor, Renderer);
        }

        //
        // Create a single PDF document that will contain as many pages as there
        // are pages in the drawing. The content of the individual pages are rendered
        // as pure vector based graphics.
        //
        public static async Task RenderPdf(Document document, Stream stream, int maxBitmapSize, IDrawingProcessor processor, IImageRenderer renderer)
        {
            await RenderPdf2(document, stream, maxBitmapSize, processor, renderer);
        }

        //
        // Render the document using a paginator
        //
        public static Task RenderPdf3(Document document, Stream stream, int maxBitmapSize, IDrawingProcessor processor, IImageRenderer renderer)
        {
            // Unlike RenderPdf2, this path draws through the paginator and adds link bounds
            // without shifting them by the page origin.
            DocumentPaginator2 paginator = new DocumentPaginator2(document);
            paginator.Prepare(processor);

            PdfFile pdfFile = new PdfFile(processor, renderer, "")
            {
                Compressed = false
            };


            // lists and dictionaries to track links and pages
            List<KeyValuePair<object, PdfAnnotation>> links = new List<KeyValuePair<object, PdfAnnotation>>();
            Dictionary<Page, PdfPage> pages = new Dictionary<Page, PdfPage>();

            for (int p = 0; p < document.Pages.Count; p++)
            {
                Page page = document.Pages[p];
                // query the page size
                Rectangle2D pageBounds = PageUtilities.GetPageMetrics(page, processor).AllSheetsBounds;
                PdfDrawingContext context = pdfFile.NewPage(pageBounds.Size);
                pages.Add(page, context.ContentPage.Page);
                context.StartElementAction = e =>
                    {
                        // Composite elements get no link of their own; only their leaf children
                        // get one.
                        if (!(e is CompositeElement))
                        {
                            Element element = e as Element;
                            // A URL hyperlink takes priority; an element link is used only when
                            // there is no non-empty URL.
                            if (element.Hyperlink != null && !element.Hyperlink.IsEmpty)
                                context.AddLink(element.GetBoundingBox(), element.Hyperlink.Url);

                            else if (element.HyperlinkElement != null)
                            {
                                // we have a hyperlink but the actual target is not known at this leve, thus
                                // we keep track of linking elements and link targets and add the link when
                                // everything has been rendered
                                PdfAnnotation link = context.AddLink(element.GetBoundingBox());
                                links.Add(new KeyValuePair<object, PdfAnnotation>(element.HyperlinkElement, link));
                            }
                        }
                    };
                paginator.PrintPage(context, p, pageBounds.Size, pageBounds);
            }

            // now let's update the actual PDF links 
            foreach (var l in links)
                l.Value.SetLinkContent(pages[DrawingTreeUtilities.GetAncestor<Page>(l.Key as Element)].Num, (l.Key as Element).GetBoundingBox().BottomCenter);

            pdfFile.WriteToStream(stream);
            return Task.FromResult(0);
        }

        //
        // Vector based pdf exporter, each diagram page is drawn on its own pdf page
        //
        public static Task RenderPdf2(Document document, Stream stream, int maxBitmapSize, IDrawingProcessor processor, IImageRenderer renderer)
        {
            PdfFile pdfFile = new PdfFile(processor, renderer, "")
            {
                Compressed = false
            };
            // lists and dictionaries to track links and pages
            List<KeyValuePair<object, PdfAnnotation>> links = new List<KeyValuePair<object, PdfAnnotation>>();
            Dictionary<Page, PdfPage> pages = new Dictionary<Page, PdfPage>();
            Dictionary<Page, Rectangle2D> pageBounds = new Dictionary<Page, Rectangle2D>();


            foreach (Page page in document.Pages)
            {
                // make sure the pages are up to date
                page.LayoutManager.Update();

                // query the page size
                PageMetrics metrics = PageUtilities.GetPageMetrics(page, processor);
                Rectangle2D pb = metrics.AllSheetsBounds;
                pageBounds.Add(page, pb);

                PdfDrawingContext context = pdfFile.NewPage(pb.Size);
                pages.Add(page, context.ContentPage.Page);
                context.StartElementAction = e =>
                {
                    if (!(e is CompositeElement))
                    {
                        Element element = e as Element;
                        // The bounds are turned into coordinates relative to the page, so the link
                        // rectangles match the translated drawing.
                        Rectangle2D bounds =
                            new Rectangle2D(element.GetBoundingBox().Location - pb.TopLeft, element.GetBoundingBox().Size);
                        if (element.Hyperlink != null && !element.Hyperlink.IsEmpty)
                            context.AddLink(bounds, element.Hyperlink.Url);

                        else if (element.HyperlinkElement != null)
                        {
                            // we have a hyperlink but the actual target is not known at this leve, thus
                            // we keep track of linking elements and link targets and add the link when
                            // everything has been rendered
                            PdfAnnotation link = context.AddLink(bounds);
                            links.Add(new KeyValuePair<object, PdfAnnotation>(element.HyperlinkElement, link));
                        }
                    }
                };

                // fill background if it's not transparent
                if (page.BackgroundColor.IsTransparent == false)
                    context.DrawRectangle(Vector2D.Empty, pb.Size, 0d, new SolidFill(page.BackgroundColor), null);

                // Drawing is shifted by -TopLeft so the sheet's origin lands at the PDF page's
                // origin; link bounds above use the same offset.
                context.StartTransform(AffineTransform.CreateTranslateTransform(-pb.TopLeft));
                DiagramProjector.Instance.Draw(page, context, null, false);
            }

            // now let's update the actual PDF links 
            foreach (var l in links)
                l.Value.SetLinkContent(pages[DrawingTreeUtilities.GetAncestor<Page>(l.Key as Element)].Num, (l.Key as Element).GetBoundingBox().BottomCenter);

            pdfFile.WriteToStream(stream);
            return Task.FromResult(0);
        }

        public static async Task RenderPdfFromImage(Document document, Stream stream, int maxBitmapSize, IDrawingProcessor processor, IImageRenderer renderer)
        {
            Belrelio.Pdf.PdfFile file = new Belrelio.Pdf.PdfFile("");
            foreach (var p in document.Pages)
            {
                // make sure the page is up to date
                p.LayoutManager.Update();
                MemoryStream memory = new MemoryStream();
                double dpi = 300;
                // Scale starts at 300 dpi (300 / 96 = 3.125) and is capped so neither side exceeds
                // maxBitmapSize pixels; for a 2000 x 1000 page and 4096 the cap gives 2.048.
                double scale = Math.Min(dpi / 96, Math.Min((double)maxBitmapSize / p.Size.X, (double)maxBitmapSize / p.Size.Y));
                dpi = 96 * scale;


                int width = (int)(p.Size.X * scale);
                int height = (int)(p.Size.Y * scale);
                await renderer.RenderImage(
                    context =>
                    {
                        // The factor is scale * 96 / dpi, and since dpi was set to 96 * scale it
                        // always comes out as 1.
                        float f = (float)(scale * 96 / dpi);
                        context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(f, f)));
                        DiagramProjector.Instance.Draw(p, context, null, false);
                        context.EndTransform();
                    }, memory, BitmapFormat.Png, dpi, width, height, false);

                file.NewPage(memory, p.Size.X, p.Size.Y, dpi);

                foreach (Element element in p.Elements)
                    AddPdfHyperlink(element, file);
            }
            file.WriteToStream(stream);
        }

    }
}
