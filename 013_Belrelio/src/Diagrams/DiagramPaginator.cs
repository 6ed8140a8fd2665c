/*
 * Turns the pages of a diagram Document into WPF DocumentPage visuals for printing. PageCount and
 * GetPage both use the optional PageRange to decide which document pages are printed and in what
 * order. For each page, GetPage refreshes the page layout, builds its XAML scene and wraps it in
 * canvases. When FitToPage is set, it scales the scene into the printable area before the whole
 * tree is measured and arranged at the media size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Belrelio.Drawing;
using PageRange = Belrelio.Drawing.PageRange;

namespace Belrelio.Diagrams
{
    public class DiagramPaginator : DocumentPaginator
    {
        /// <summary>
        /// PageRange may be null, which means every page of the document is printed; the media size
        /// is only used when GetPage arranges its output.
        /// </summary>
        public DiagramPaginator(Document document, double pageMediaWidth, double pageMediaHeight, PageImageableArea area, bool fitToPage, PageRange pageRange)
        {
            this.Document = document;            
            Area = area;
            FitToPage = fitToPage;
            PageRange = pageRange;
            PageMediaHeight = pageMediaHeight;
            PageMediaWidth = pageMediaWidth;            
        }

        public Document Document { get; }
        public PageImageableArea Area { get; }
        public bool FitToPage { get; }
        public PageRange PageRange { get; }
        private double PageMediaWidth { get; set; }
        private double PageMediaHeight { get; set; }


        public override bool IsPageCountValid
        {
            get
            {
                return true;
            }
        }

        public override int PageCount
        {
            get
            {
                // With a range, the count comes from the range, not the document, so it matches
                // the indexes GetPage maps to.
                if (PageRange == null)
                    return Document.Pages.Count;
                else
                    return PageRange.GetCount();
            }
        }

        private IEnumerable<int> GetPagesIndexes()
        {
            if (PageRange == null)
                return Enumerable.Range(0, Document.Pages.Count);
            else
                return PageRange.GetPagesIndexes();
            
        }

        public override IDocumentPaginatorSource Source
        {
            get
            {
                return null;
            }
        }

        public override Size PageSize
        {
            get
            {
                // The first page stands for the size of every page, and its layout is refreshed
                // first so that Size reflects current content.
                var page = Document.Pages[0];
                page.LayoutManager.Update();
                return page.Size.AsSize();
            }

            set
            {

            }
            
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            // pageNumber is a position within the printed sequence, not a document index; with a
            // range giving indexes 2, 4, 7, pageNumber 1 maps to document page 4.
            int indx = PageRange == null ? pageNumber : PageRange.GetPagesIndexes().Skip(pageNumber).FirstOrDefault();
            var page = Document.Pages[indx];            
            page.LayoutManager.Update();            
            // Invalidation is turned off because the scene is built once for a static printout,
            // and Update then fills RootCanvas.
            var builder = new XamlSceneBuilder(page) { IsInvalidationEnabled = false };
            builder.Update();

            var surface = new Canvas();
            Canvas pageContainer = new Canvas();
            var canvas = builder.RootCanvas;
            pageContainer.Children.Add(canvas);
            surface.Children.Add(pageContainer);
            // The container takes the page's own size so the scene keeps its document coordinates
            // inside the larger surface.
            pageContainer.Width = page.Size.X;
            pageContainer.Height = page.Size.Y;           

            if (FitToPage)
            {                
                double printableAreaWidth = Area.ExtentWidth;
                double printableAreaHeight = Area.ExtentHeight;
                double printableAreaX = Area.OriginWidth;
                double printableAreaY = Area.OriginHeight;
                // The smaller of the two ratios keeps the whole page inside the area; a 1000×500
                // page in a 700×700 area gives min(0.7, 1.4) = 0.7.
                double scale = Math.Min(printableAreaWidth / page.Size.X, printableAreaHeight / page.Size.Y);
                TransformGroup layoutTransform = new TransformGroup();
                // TransformGroup applies its children in order, so this offset is added first and
                // is then multiplied by the scale.
                layoutTransform.Children.Add(new TranslateTransform() { X = printableAreaY, Y = printableAreaX });
                layoutTransform.Children.Add(new ScaleTransform() { ScaleX = scale, ScaleY = scale });
                canvas.LayoutTransform = layoutTransform;                
            }
            Size size = new Size(PageMediaWidth, PageMediaHeight);
            // Measure and Arrange at the media size give the visual a finished layout, because it
            // is never hosted in a window before being handed to the print system.
            surface.Measure(size);
            surface.Arrange(new Rect(size));
            return new DocumentPage(surface);
        }
    }

}
