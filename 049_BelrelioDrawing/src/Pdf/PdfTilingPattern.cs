/*
 * A coloured tiling pattern whose cell drawing goes into the inherited Content stream. It
 * registers itself with the page's patterns and writes the fixed tiling entries, leaving any
 * further entries to WriteHeader.
 */
using System.IO;

namespace Belrelio.Drawing.Pdf
{
    public class PdfTilingPattern : PdfPageContent
    {
        public PdfTilingPattern(PdfPage page, Rectangle2D box) : base(page)
        {
            Box = box;
            page.AddPattern(this);
        }

        /// <summary>
        /// Hook for subclasses to add more dictionary entries; the base writes none.
        /// </summary>
        protected virtual void WriteHeader(StreamWriter writer)
        {

        }

        public Rectangle2D Box { get; }

        protected override void WriteBody(StreamWriter writer)
        {
            base.WriteBody(writer);
            writer.WriteLine($"/Type /Pattern");
            writer.WriteLine($"/PatternType 1");
            writer.WriteLine($"/PaintType 1");
            writer.WriteLine($"/TilingType 2");
            WriteHeader(writer);
        }
    }
}
