/*
 * Document root object: creates the page tree and outline objects for the file. It writes a
 * catalog dictionary that references both by object number and fixes the language to en-US.
 */
using System;
using System.IO;

namespace Belrelio.Drawing.Pdf
{
    public class PdfCatalog : PdfObject
    {
        public PdfCatalog(PdfFile file) : base(file)
        {
            Pages = new PdfPages(file);
            Outlines = new PdfOutlines(file);
        }

        public PdfPages Pages { get; }

        public PdfOutlines Outlines { get; }

        protected override void WriteBody(StreamWriter writer)
        {
            writer.WriteLine($"/Type /Catalog /Outlines {Outlines.Num} 0 R /Pages {Pages.Num} 0 R /Lang (en-US)");
        }
    }
}
