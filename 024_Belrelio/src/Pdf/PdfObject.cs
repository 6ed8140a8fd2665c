/*
 * Base for numbered PDF objects: the constructor takes the next object number from the file, and
 * Write records the offset, then wraps the subclass body in obj and endobj.
 */
using System.IO;

namespace Belrelio.Pdf
{
    abstract class PdfObject
    {
        public PdfFile PdfFile { get; private set; }
        public int Num { get; private set; }

        public abstract void WriteBody(StreamWriter writer);

        public PdfObject(PdfFile file)
        {
            this.PdfFile = file;
            this.Num = file.GetNewNum();
        }

        public void Write(StreamWriter writer)
        {
            this.PdfFile.SetXRef(writer, this.Num);
            writer.WriteLine(this.Num.ToString() + " 0 obj");
            this.WriteBody(writer);
            writer.WriteLine("endobj");
            writer.Flush();
        }
    }
}
