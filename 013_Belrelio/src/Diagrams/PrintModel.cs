/*
 * Holds the print dialog state and renders the chosen pages to an XPS file through SkiaSharp. Init
 * fills the printer list from the local print server and preselects the default queue. Each
 * settings property raises a change notification only when its value actually changes. RenderToXps
 * copies FitToPage and ShowGrid onto a DocumentPaginator2. It lets GetPagesIndexes pick the pages,
 * then draws each one into its own XPS page, scaled down by a fixed factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using SkiaSharp;
using Belrelio.Diagrams.UI;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Skia;
using System.Windows;
using System.Windows.Media;

namespace Belrelio.Diagrams
{
    public class PrintModel : ViewModel
    {
        public PrintModel(IContainer container, DesignerModel model) : base(container)
        {
            // Init runs before ParentModel is assigned, so it must not depend on the parent model.
            Init();
            ParentModel = model;
        }

        public DesignerModel ParentModel { get; private set; }

        private LocalPrintServer printServer;
        void Init()
        {
            printServer = new LocalPrintServer();            
            // Both local queues and connected network queues are listed, so shared printers appear
            // next to local ones.
            printers = printServer.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections }).ToList();
            PrintQueue defPr = printServer.DefaultPrintQueue;
            if (defPr != null)
            {
                // The default queue is matched by FullName against the listed queues so that
                // Printer holds one of the Printers instances; if none matches, Printer stays
                // null.
                Printer = printers.Where(p => p.FullName == defPr.FullName).FirstOrDefault();
            }
        }

        private List<PrintQueue> printers;
        public List<PrintQueue> Printers 
        { 
            get
            {
                return printers;
            }
            private set
            {
                if (printers != value)
                {
                    printers = value;
                    RaisePropertyChanged("Printers");
                }
            }
        }

        private PrintQueue printer;
        public PrintQueue Printer
        {
            get
            {
                return printer;
            }
            set
            {
                if (printer != value)
                {
                    printer = value;
                    RaisePropertyChanged("Printer");
                }
            }
        }

        /// <summary>
        /// The only choices offered are these two; Orientation starts as Portrait.
        /// </summary>
        private List<PageOrientation> orientations = new List<PageOrientation>() { PageOrientation.Portrait, PageOrientation.Landscape};
        public List<PageOrientation> Orientations
        {
            get
            {
                return orientations;
            }
        }

        private PageOrientation orientation = PageOrientation.Portrait;
        public PageOrientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                if (orientation != value)
                {
                    orientation = value;
                    RaisePropertyChanged("Orientation");
                }
            }
        }



        private bool fitToPage;
        public bool FitToPage
        {
            get
            {
                return fitToPage;
            }
            set
            {
                if (fitToPage != value)
                {
                    fitToPage = value;
                    RaisePropertyChanged("FitToPage");
                }
            }
        }

        private bool showGrid;
        public bool ShowGrid
        {
            get
            {
                return showGrid;
            }
            set
            {
                if (showGrid != value)
                {
                    showGrid = value;
                    RaisePropertyChanged("ShowGrid");
                }
            }
        }

        /// <summary>
        /// AllPages starts true, so any page range is ignored until the user clears it.
        /// </summary>
        private bool allPages = true;
        public bool AllPages
        {
            get
            {
                return allPages;
            }
            set
            {
                if (allPages != value)
                {
                    allPages = value;
                    RaisePropertyChanged("AllPages");
                }
            }
        }

        /// <summary>
        /// This is the raw range text as typed; it is not parsed here, and RenderToXps takes an
        /// already built range instead.
        /// </summary>
        private string pageRange;
        public string PageRange
        {
            get
            {
                return pageRange;
            }
            set
            {
                if (pageRange != value)
                {
                    pageRange = value;
                    RaisePropertyChanged("PageRange");
                }
            }
        }

        /// <summary>
        /// Returns the path of a new temporary file that holds the XPS output; the caller owns it
        /// and has to delete it.
        /// </summary>
        public string RenderToXps(Vector2D pageSize, Rectangle2D printableRect, DocumentPaginator2 paginator, Belrelio.Drawing.PageRange pRange)
        {

            int rasterDpi = 96;
            // The XPS page and its content rectangle are both shrunk by this factor; a 1000×800
            // page becomes 750×600.
            double factor = 0.75;
            Vector2D size = pageSize * factor;
            Rectangle2D rect = printableRect * factor;
            paginator.FitToPage = FitToPage;
            paginator.ShowGrid = ShowGrid;
            // These two settings are set on every call, so any values left on the paginator by an
            // earlier use are overwritten.
            paginator.AutoRotate = true;
            paginator.AutoClip = false;
            var pages=from index in GetPagesIndexes(paginator, pRange) select index;
            string tempPath = System.IO.Path.GetTempFileName();
            using (var stream = new SKFileWStream(tempPath))
            using (var doc = SKDocument.CreateXps(stream, rasterDpi))
            {
                foreach (int index in pages)
                {                    
                    // Each document page gets its own XPS page sized to the scaled page, with the
                    // scaled printable rectangle as its content area.
                    var canvas = doc.BeginPage((float)size.X, (float)size.Y, rect.AsSKRect());
                    var context = new SkiaDrawingContext(1);
                    context.StartDraw(canvas, true);
                    // The context is scaled by the same factor, so PrintPage can draw in the
                    // unscaled pageSize and printableRect units and still fill the smaller XPS
                    // page.
                    context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(factor, factor)));
                    paginator.PrintPage(context, index, pageSize, printableRect);
                    context.EndTransform();
                    context.EndDraw();
                    // EndPage must close each page before the next BeginPage, and disposing the
                    // document at the end of the using block finishes the file.
                    doc.EndPage();
                }
            }
            return tempPath;

        }

        IEnumerable<int> GetPagesIndexes(DocumentPaginator2 paginator, Belrelio.Drawing.PageRange pRange)
        {
            // The range is used only when AllPages is off and a range was supplied; otherwise
            // every index from 0 to paginator.Count minus 1 is printed.
            if (!AllPages && pRange != null)
                return pRange.GetPagesIndexes();
            else
                return Enumerable.Range(0, paginator.Count);
        }

    }
}
