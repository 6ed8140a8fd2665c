// Stand-in for Android's android.graphics.pdf.PdfDocument (Mono.Android's Android.Graphics.Pdf.PdfDocument with its
// Page, PageInfo and PageInfo.Builder): called members only; each page is recorded and WriteTo writes them with
// SkiaSharp's PDF document.
using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;

namespace Android.Graphics.Pdf
{
    /// <summary>
    /// A PDF made of pages drawn on canvases; page sizes are in PostScript points.
    /// </summary>
    public class PdfDocument : IDisposable
    {
        private readonly List<Page> pages = new List<Page>();

        public class PageInfo
        {
            private PageInfo(int pageWidth, int pageHeight)
            {
                PageWidth = pageWidth;
                PageHeight = pageHeight;
            }

            internal int PageWidth { get; private set; }

            internal int PageHeight { get; private set; }

            public class Builder
            {
                private readonly int pageWidth;
                private readonly int pageHeight;
                public Builder(int pageWidth, int pageHeight, int pageNumber)
                {
                    this.pageWidth = pageWidth;
                    this.pageHeight = pageHeight;
                }

                public PageInfo Create()
                {
                    return new PageInfo(pageWidth, pageHeight);
                }
            }
        }

        public class Page
        {
            internal Page(PageInfo info)
            {
                Info = info;
                Picture = new Picture();
                Canvas = Picture.BeginRecording(info.PageWidth, info.PageHeight);
            }

            internal Picture Picture { get; private set; }

            internal PageInfo Info { get; private set; }

            public Canvas Canvas { get; private set; }
        }

        public Page StartPage(PageInfo pageInfo)
        {
            return new Page(pageInfo);
        }

        public void FinishPage(Page page)
        {
            page.Picture.EndRecording();
            pages.Add(page);
        }

        /// <summary>
        /// Writes the finished pages, in the order they were finished, as one PDF.
        /// </summary>
        public void WriteTo(Stream output)
        {
            using (SKDocument document = SKDocument.CreatePdf(output))
            {
                foreach (Page page in pages)
                {
                    SKCanvas canvas = document.BeginPage(page.Info.PageWidth, page.Info.PageHeight);
                    page.Picture.Draw(new Canvas(canvas));
                    document.EndPage();
                }

                document.Close();
            }
        }

        public void Dispose()
        {
            foreach (Page page in pages)
            {
                page.Picture.Dispose();
            }

            pages.Clear();
        }
    }
}
