/*
 * A generic object whose dictionary body is a single caller-set text line. It has no stream unless
 * something writes to Content.
 */
using System.IO;

namespace Belrelio.Drawing.Pdf
{
    public class PdfIndirectObject : PdfObject
    {
        public PdfIndirectObject(PdfFile file, string content = "") : base(file)
        {
            Content = content;
        }

        public string Content { get; set; }

        protected override void WriteBody(StreamWriter writer)
        {
            writer.WriteLine(Content);
        }
    }
}
