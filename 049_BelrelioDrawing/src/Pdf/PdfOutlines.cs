/*
 * Writes an empty outline (bookmark) dictionary with a count of zero.
 */
using System.IO;

namespace Belrelio.Drawing.Pdf
{
    public class PdfOutlines : PdfObject
    {
        public PdfOutlines(PdfFile file) : base(file)
        {
        }

        protected override void WriteBody(StreamWriter writer)
        {
            writer.WriteLine($"/Type /Outlines /Count 0");
        }
    }
}
