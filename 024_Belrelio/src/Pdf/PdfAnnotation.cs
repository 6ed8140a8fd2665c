/*
 * Writes one clickable link annotation with a URI action. Its rectangle has already been flipped
 * to the page's bottom-up coordinates by PdfPage.AddLink and is scaled here from 96-per-inch units
 * to points. The page lists the annotation by object number in its /Annots array.
 */
using System;
using System.IO;

namespace Belrelio.Pdf
{
    class PdfAnnotation : PdfObject
    {
        public Rectangle2D Bounds { get; private set; }
        public string Url { get; private set; }

        public PdfAnnotation(PdfFile file, Rectangle2D bounds, string url)
            : base(file)
        {
            this.Bounds = bounds;
            this.Url = url;
        }

        public override void WriteBody(StreamWriter writer)
        {
            // If Url cannot be parsed, the exception is swallowed and this default builder stays
            // in use.
            UriBuilder builder = new UriBuilder();
            try
            {
                builder = new UriBuilder(this.Url);
            }
            catch {
            }
            writer.WriteLine(string.Format("<</Subtype/Link/Rect[{0} {1} {2} {3}]/A<</S/URI/URI{4}>>/Border[0 0 0]/C[0 0 1]>>",
                this.PdfFile.FormatDouble(this.PdfFile.To72(this.Bounds.X)),
                this.PdfFile.FormatDouble(this.PdfFile.To72(this.Bounds.Y)),
                this.PdfFile.FormatDouble(this.PdfFile.To72(this.Bounds.BottomRight.X)),
                this.PdfFile.FormatDouble(this.PdfFile.To72(this.Bounds.BottomRight.Y)),
                this.PdfFile.ConvertString(builder.Uri.ToString())
                ));
        }
    }
}
