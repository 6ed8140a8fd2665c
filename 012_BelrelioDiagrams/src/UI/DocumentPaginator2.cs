/*
 * Prints a document as a sequence of paper sheets. Prepare must run before Count or PrintPage. It
 * refreshes each page's layout and cuts every page's metrics into one flat sheet list. PrintPage
 * then draws the sheet at the given index. It builds a transform that moves the sheet's full
 * viewport to the origin, then either fits it to the paper or rotates it. It draws the background,
 * optionally clips to the sheet's own viewport, then draws the grid and the diagram.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    public class DocumentPaginator2
    {
        /// <summary>
        /// Clipping is applied only when the page can grow, spans more than one sheet, and the
        /// context implements IDrawingContext_Ex.
        /// </summary>
        public bool AutoClip { get; set; } = true;



        public DocumentPaginator2(Document document)
        {
            Document = document;
        }

        public void Prepare(IHitTestContext context)
        {
            foreach (var p in Document.Pages)
            {
                p.LayoutManager.Update();
            }
            // Sheets stays null until this runs, so Count and PrintPage depend on Prepare having
            // been called.
            Sheets = PageUtilities.CutToSheets(Document.Pages.Select(p => PageUtilities.GetPageMetrics(p, context))).ToList();
        }

        private List<PaperSheet> Sheets { get; set; }

        public int Count
        {
            get { return Sheets.Count; }
        }

        public Document Document { get; }
        public bool ShowGrid { get; set; }
        public bool FitToPage { get; set; }
        public bool AutoRotate { get; set; }

        public void PrintPage(IDrawingContext context, int index, Vector2D printPageSize, Rectangle2D printableArea)
        {
            var data = Sheets[index];
            var p = data.PageMetrics.Page;

            var autoclip = false;

            // Each margin is the larger of half the unprintable space and 5% of the paper. For
            // example, paper 210 wide with a printable width of 200 gives max(5, 10.5) = 10.5.
            var marginX = System.Math.Max((printPageSize.X - printableArea.Width) / 2, printPageSize.X * 0.05);//ширина гарантированной области
            var marginY = System.Math.Max((printPageSize.Y - printableArea.Height) / 2, printPageSize.Y * 0.05);

            var transform = AffineTransform.CreateIdentity();

            transform = transform.Translate(-data.SheetFullViewPort.Location);

            if (FitToPage)
            {
                var w = printPageSize.X - marginX * 2;
                var h = printPageSize.Y - marginY * 2;

                // The smaller ratio keeps the aspect ratio and fits both dimensions. For example,
                // a 180×270 area and a 360×300 viewport give min(0.5, 0.9) = 0.5.
                var scale = System.Math.Min(w / data.SheetFullViewPort.Size.X, h / data.SheetFullViewPort.Size.Y);

                transform *= AffineTransform.CreateScaleTransform(new Vector2D(scale, scale)) * AffineTransform.CreateTranslateTransform(new Vector2D(marginX, marginY));
            }
            else if (AutoRotate && (data.SheetFullViewPort.Size.X > data.SheetFullViewPort.Size.Y) ^ (printPageSize.X > printPageSize.Y))
            {
                transform *= AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(90)) * AffineTransform.CreateTranslateTransform(new Vector2D(printPageSize.X, 0));
            }

            if (!p.BackgroundColor.IsTransparent)
            {
                // This is drawn before the sheet transform, so it fills the whole paper.
                context.DrawRectangle(Vector2D.Empty, printPageSize, 0, new SolidFill(p.BackgroundColor), null);
            }
            context.StartTransform(transform);

            if (AutoClip && p.CanGrow && data.PageMetrics.SheetCount > 1)
            {
                var extendedContext = context as IDrawingContext_Ex;
                if (extendedContext != null)
                {
                    autoclip = true;
                    // The opacity layer, given full opacity and the sheet viewport as its
                    // geometry, limits drawing to this sheet's viewport. The autoclip flag records
                    // that a layer was opened so that it is closed later.
                    extendedContext.StartOpacityLayer(1, null, new DrawingRectangleGeometry()
                    {
                        Location = data.SheetViewPort.Location,
                        Size = data.SheetViewPort.Size
                    });
                }
            }

            if (ShowGrid)
            {
                var gridPresenter = new GridPresenter()
                {
                    GridSpacing = p.GridSpacing, Scale = 1
                };
                gridPresenter.DrawGrid(data.SheetViewPort, data.SheetViewPort, Vector2D.Empty, context, p.GridColor);
            }

            DiagramProjector.Instance.Draw(p, context, null, false);

            if (autoclip)
            {
                // The layer closes before the transform, in reverse order of opening.
                context.EndOpacityLayer();
            }

            context.EndTransform();
        }
    }
}
