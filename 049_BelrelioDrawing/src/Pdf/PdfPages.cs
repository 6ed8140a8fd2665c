/*
 * The page-tree root. Pages is rebuilt on every access by filtering all of the file's objects, so
 * /Count and /Kids cover every PdfPage, in the file's object order.
 */
using System.IO;
using System.Linq;

namespace Belrelio.Drawing.Pdf
{
    public class PdfPages : PdfObject
    {
        public PdfPages(PdfFile file) : base(file)
        {

        }

        public PdfPage[] Pages => PdfFile.PdfObjects.Where(o => o is PdfPage).Cast<PdfPage>().ToArray();

        protected override void WriteBody(StreamWriter writer)
        {
            writer.WriteLine($"/Type /Pages /Count {Pages.Length} /Kids[{string.Join(" ", Pages.Select(p => p.Num + " 0 R"))}]");
        }
    }
}
