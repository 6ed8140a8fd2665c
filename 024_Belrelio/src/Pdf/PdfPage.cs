/*
 * Describes one page whose only content is an image drawn over the whole page, plus optional link
 * annotations. The constructor takes the page number and, straight after it, the number for the
 * content stream. WriteBody writes the page dictionary, closes it and opens the content stream
 * object, whose final endobj comes from PdfObject.Write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Belrelio.Pdf
{
    class PdfPage : PdfObject
    {
        int contentNum;

        public PdfPage(PdfFile file)
            : base(file)
        {
            this.contentNum = file.GetNewNum();
            this.Annotations = new List<PdfAnnotation>();
        }

        public int ParentNum
        {
            get
            {
                return this.PdfFile.PagesNum;
            }
        }

        public double Width { get; set; }
        public double Height { get; set; }

        internal PdfImage Image { get; set; }

        public List<PdfAnnotation> Annotations { get; private set; }
        internal bool HasAnnotations { get; private set; }

        internal void AddLink(Rectangle2D bounds, string url)
        {
            this.HasAnnotations = true;
            // Flips the link to PDF's bottom-up origin: on a page 1000 high, a link at y 100 with
            // height 50 gets y 850.
            Annotations.Add(new PdfAnnotation(this.PdfFile, new Rectangle2D(bounds.X, this.Height - bounds.Y - bounds.Height, bounds.Width, bounds.Height), url));
        }

        public override void WriteBody(StreamWriter writer)
        {
            writer.WriteLine("<<");
            writer.WriteLine("/Type /Page");
            writer.WriteLine("/Parent " + this.ParentNum.ToString() + " 0 R");
            writer.WriteLine("/Resources <<");
            writer.WriteLine("/ProcSet [/PDF /Text /ImageC]");
            writer.WriteLine(string.Format("/XObject << /I{0} {0} 0 R >>", this.Image.Num));
            writer.WriteLine(">>");
            // Page size in points, truncated to whole numbers: a width of 816 gives 612.
            writer.WriteLine("/MediaBox [0 0 " + PdfFile.FormatInt(PdfFile.To72(Width)) + " " + PdfFile.FormatInt(PdfFile.To72(Height)) + " ]");
            writer.WriteLine("/CropBox [0 0 " + PdfFile.FormatInt(PdfFile.To72(Width)) + " " + PdfFile.FormatInt(PdfFile.To72(Height)) + " ]");
            if (HasAnnotations)
            {
                writer.Write("/Annots[");
                foreach (PdfAnnotation annotation in Annotations)
                {
                    writer.Write(annotation.Num.ToString() + " 0 R ");
                }
                writer.WriteLine("]");
            }
            // Num + 1 is contentNum, because the constructor takes it right after the base
            // constructor takes Num.
            writer.WriteLine("/Contents " + (this.Num + 1).ToString() + " 0 R");
            writer.WriteLine(">>");
            writer.WriteLine("endobj");

            PdfFile.SetXRef(writer, contentNum);
            writer.WriteLine(this.contentNum.ToString() + " 0 obj");
            StringBuilder content = new StringBuilder();
            content.AppendLine("q");
            // Scales the image's unit square to its size in points; 3000 pixels at 300 dpi gives
            // 720.
            content.AppendFormat("{0} 0 0 {1} 000 000 cm\n", PdfFile.FormatInt(this.PdfFile.To72(Image.Dpi, Image.Width)), PdfFile.FormatInt(PdfFile.To72(Image.Dpi, Image.Height)));
            content.AppendFormat("/I{0} Do\n", this.Image.Num.ToString());
            content.AppendFormat("Q");
            // Length counts characters, which equals bytes because the content is ASCII only; the
            // line feed before endstream falls outside it.
            writer.WriteLine(string.Format("<< /Length {0} >>", content.Length.ToString()));
            writer.WriteLine("stream");
            writer.Write(content);
            writer.WriteLine("\nendstream");
        }
    }
}
