/*
 * Builds a PDF tiling pattern that paints one bitmap into its cell. JPEG data is embedded
 * unchanged. Other data is split into an alpha mask and a colour image re-encoded as JPEG. The
 * cell content stretches the image over the box. The Matrix written in the header maps the cell
 * onto the page through the fill's own transform combined with the current transform.
 */
using System.IO;
using System.Linq;

namespace Belrelio.Drawing.Pdf
{
    public class PdfBitmapFill : PdfTilingPattern
    {
        private AffineTransform transform;

        public PdfBitmapFill(PdfPage page, Rectangle2D box, BitmapFill fill, AffineTransform currentTransform)
            : base(page, box)
        {
            Fill = fill;
            // Normalises the fill transform: scale by 1/size, apply the fill transform, scale to
            // the box size, move to the box location, then apply currentTransform. With an
            // identity fill transform, the two scales cancel and only a translation to
            // box.Location remains.
            transform = ConvertTransformImage(box.Size, Fill.Transform, box) * currentTransform;
            PdfImage image = null;

            var info = PdfFile.Processor.MeasureImage(fill.ImageData);
            Vector2D size = info.Size;
            var data = fill.ImageData;
            ///Если jpeg то вставляем напрямую
            if (data.ImageStream[0] == 0xFF && data.ImageStream[1] == 0xD8) //Jpeg
            {
                image = new PdfImage(Page, size, data, null, false);
            }
            else
            {
                var maskIm = PdfFile.Processor.ExtractAlphaChannel(data);
                PdfImageMask mask = null;
                // A mask is attached only when some alpha byte is non-zero. An all-zero alpha
                // buffer gives no mask.
                if (maskIm.Any(b => b != 0))
                {
                    mask = new PdfImageMask(Page, size, new ImageData(maskIm));
                }
                var imageStream = PdfDrawingContext.RenderImageToJpg(PdfFile, data, size);
                image = new PdfImage(Page, size, new ImageData(imageStream), mask, false);
            }
            
            // PDF draws an image into the unit square, so cm scales it to the box and flips Y. A
            // box at (0, 0) with size 50x25 writes "50 0 0 -25 0 25 cm".
            Content.WriteLine($"q {PdfFile.FormatDouble(box.Size.X)} 0 0 {PdfFile.FormatDouble(-Box.Size.Y)} {PdfFile.FormatDouble(Box.Location.X)} {PdfFile.FormatDouble(Box.Location.Y + Box.Size.Y)} cm /X{image.Num} Do Q");            
            // Kept in a field so WriteHeader can emit the image reference together with the
            // pattern dictionary.
            resources = $"/Resources <</XObject <</X{image.Num} {image.Num} 0 R >> >>";
        }

        public BitmapFill Fill { get; }

        private string resources = "";

        private static AffineTransform ConvertTransformImage(Vector2D imageSize, AffineTransform transform, Rectangle2D bounds)
        {
            AffineTransform transformImage = AffineTransform.CreateScaleTransform(new Vector2D(1, 1).DivideComponents(imageSize));
            AffineTransform baseTransform = AffineTransform.CreateScaleTransform(bounds.Size) * AffineTransform.CreateTranslateTransform(bounds.Location);
            transform = transformImage * transform * baseTransform;
            return transform;
        }


        protected override void WriteHeader(StreamWriter writer)
        {
            writer.WriteLine($"/BBox [{PdfFile.FormatVector(Vector2D.Empty)} {PdfFile.FormatVector(Box.Size)}]");
            writer.WriteLine("/XStep " + PdfFile.FormatDouble(Box.Size.X));
            writer.WriteLine("/YStep " + PdfFile.FormatDouble(Box.Size.Y));
            // The PDF matrix order a b c d e f corresponds to M00 M10 M01 M11 M02 M12.
            writer.WriteLine($"/Matrix[{PdfFile.FormatDouble(transform.M00)} {PdfFile.FormatDouble(transform.M10)} {PdfFile.FormatDouble(transform.M01)} {PdfFile.FormatDouble(transform.M11)} {PdfFile.FormatDouble(transform.M02)} {PdfFile.FormatDouble(transform.M12)}]");
            writer.WriteLine(resources);
        }
    }
}
