/*
 * Prints every page of a document through a PrintDocument, one page per PrintPage callback. Run
 * resets a shared page counter and starts the job. The handler takes the next page, renders it to
 * a canvas and fits it into the printable area. It keeps asking for more pages until the counter
 * reaches the page count.
 */
using System;
using Belrelio.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Printing;

namespace Belrelio.Diagrams.UI
{
    public class PrintWork
    {
        public PrintWork(string documentName, Document document)
        {
            DocumentName = documentName;
            Document = document;
        }

        public string DocumentName { get; private set; }
        
        public Document Document { get; private set; }

        /// <summary>
        /// Shared between Run and the PrintPage handler, which advances it once per printed page;
        /// Run must reset it before each job.
        /// </summary>
        int pageNum;
        public void Run()
        {
            pageNum = 0;
            PrintDocument printDocument = new PrintDocument();
            printDocument.PrintPage += printDocument_PrintPage;
            printDocument.Print(DocumentName);
        }

        void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            var pages = Document.Pages;
            Page page = pages[pageNum++];
            // Invalidation is turned off because the scene is built once for a single print pass;
            // Update then fills RootCanvas.
            var builder = new SilverlightSceneBuilder(page){ IsInvalidationEnabled = false };
            builder.Update();
            Canvas canvas = builder.RootCanvas;

            AffineTransform transform = AffineTransform.CreateIdentity();
            var w = page.Size.X;
            var h = page.Size.Y;
            // Landscape pages are turned a quarter turn. The three points (0,0), (w,0), (w,h) map
            // to (h,0), (h,w), (0,w), so a point (x,y) lands at (h−y, x). The width and height are
            // then swapped to match the rotated page.
            if (page.PageOrientation == PageOrientation.Landscape)
            {
                var p1 = Vector2D.Empty;
                var p2 = new Vector2D(w, 0d);
                var p3 = new Vector2D(w, h);

                var p4 = new Vector2D(h, 0d);
                var p5 = new Vector2D(h, w);
                var p6 = new Vector2D(0d, w);

                transform *= AffineTransform.CreateByPoints(p1, p2, p3, p4, p5, p6);

                w = page.Size.Y;
                h = page.Size.X;
            }
            // Only oversized pages are shrunk, never enlarged, using the smaller ratio so both
            // sides fit. Example: a rotated 600×800 page in a 500×700 area gives min(0.833, 0.875)
            // = 0.833, for a 500×666.7 result.
            if (w > e.PrintableArea.Width || h > e.PrintableArea.Height)
            {
                var scale = Math.Min(e.PrintableArea.Width / w, e.PrintableArea.Height / h);
                transform *= AffineTransform.CreateScaleTransform(new Vector2D(scale, scale));
                w = w * scale;
                h = h * scale;
            }
            // Landscape output is shifted right by the unused printable width, pushing the rotated
            // page against the right edge; when width set the scale the shift is 0.
            if (page.PageOrientation == PageOrientation.Landscape)
            {
                transform *= AffineTransform.CreateTranslateTransform(new Vector2D(e.PrintableArea.Width - w, 0));
            }
            canvas.RenderTransform = TransformConverter.AffineToMatrixTransform(transform);
            e.PageVisual = canvas;
            // The job continues only while unprinted pages remain, and the counter was already
            // advanced above.
            e.HasMorePages = pageNum < Document.Pages.Count;
        }
    }
}
