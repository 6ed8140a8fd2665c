/*
 * Writes the document information dictionary: creation and modification dates from the local clock
 * at write time in PDF's D:yyyyMMddHHmmss form, a title entry and a fixed producer name.
 */
using System;
using System.IO;

namespace Belrelio.Drawing.Pdf
{
    public class PdfInfo : PdfObject
    {
        public PdfInfo(PdfFile file, string title) : base(file)
        {
            Title = title;
        }

        public string Title { get; }

        protected override void WriteBody(StreamWriter writer)
        {
            writer.WriteLine($"/CreationDate (D:{DateTime.Now:yyyyMMddHHmmss})");
            writer.WriteLine($"/ModDate (D:{DateTime.Now:yyyyMMddHHmmss})");
            writer.WriteLine($"/Title ()");
            writer.WriteLine("/Producer (Grapholite)");
        }
    }
}
