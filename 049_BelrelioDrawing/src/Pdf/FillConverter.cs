/*
 * Turns a FillPattern into PDF content-stream colour operators for the current page. SetFill
 * creates a converter only for a non-null fill. The constructor stores the page, box and
 * transform, then calls fill.Visit, which runs the overload that matches the fill type. Solid
 * fills write an RGB operator directly. Gradient, hatch and bitmap fills first create a pattern
 * object, then select it by name in the Pattern colour space. forStroke picks the upper-case
 * stroking operators; otherwise the lower-case non-stroking ones are used.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Belrelio.Drawing.Pdf
{
    public class FillConverter : IFillPatternVisitor
    {
        /// <summary>
        /// The page's content writer, taken from pageContent.Content. Every Visit overload appends
        /// its operators here.
        /// </summary>
        public StreamWriter content;
        private bool forStroke;

        private PdfPageContent pageContent;
        private Rectangle2D box;
        private AffineTransform transform;

        /// <summary>
        /// Задать тип заливки
        /// </summary>
        /// <param name="fill"></param>
        public static void SetFill(FillPattern fill, PdfPageContent pageContent, bool forStroke, Rectangle2D box, AffineTransform transform)
        {
            // A null fill writes nothing, so the colour already set in the content stream stays in
            // effect.
            if (fill != null)
            {
                // The instance is not kept, because all of its work runs inside the constructor
                // through the visitor dispatch.
                var builder = new FillConverter(fill, pageContent, forStroke, box, transform);
            }
        }

        private FillConverter(FillPattern fill, PdfPageContent pageContent, bool forStroke, Rectangle2D box, AffineTransform transform)
        {
            this.pageContent = pageContent;
            this.content = pageContent.Content;
            this.forStroke = forStroke;
            this.box = box;
            this.transform = transform;
            // This must stay last, because the Visit overloads read the fields assigned above.
            fill.Visit(this);
        }

        /// <summary>
        /// Сгенерировать заливку радиальным градиентом
        /// </summary>
        /// <param name="fill"></param>
        public void Visit(RadialFill fill)
        {
            // The pattern's object number Num builds the /P name selected below.
            var pattern = new PdfRadialPattern(pageContent.PdfFile, pageContent.Page, box, fill);
            // CS/SCN set the stroking colour space and colour, and cs/scn set the non-stroking
            // ones. The same switch repeats in every pattern overload.
            if (forStroke)
            {
                content.WriteLine($"/Pattern CS");
                content.WriteLine($"/P{pattern.Num} SCN");
            }
            else
            {
                content.WriteLine($"/Pattern cs");
                content.WriteLine($"/P{pattern.Num} scn");
            }
        }

        /// <summary>
        /// Сгенерировать заливку сплошной заливкой
        /// </summary>
        /// <param name="fill"></param>
        public void Visit(SolidFill fill)
        {
            // Channels are scaled from 0..255 to 0..1, so R=255, G=128, B=0 gives 1, about 0.502
            // and 0, followed by rg or RG. Alpha is not written here.
            content.WriteLine($"{PdfFile.FormatDouble(fill.Color.R / 255.0)} {PdfFile.FormatDouble(fill.Color.G / 255.0)} {PdfFile.FormatDouble(fill.Color.B / 255.0)} {(forStroke ? "RG" : "rg")}");
        }

        public void Visit(MultiStepLinearFill fill)
        {
            // Unlike the radial pattern, the linear pattern also receives the current transform.
            var pattern = new PdfLinearPattern(pageContent.PdfFile, pageContent.Page, box, fill, transform);
            if (forStroke)
            {
                content.WriteLine($"/Pattern CS");
                content.WriteLine($"/P{pattern.Num} SCN");
            }
            else
            {
                content.WriteLine($"/Pattern cs");
                content.WriteLine($"/P{pattern.Num} scn");
            }
        }

        public void Visit(LinearFill fill)
        {
            // A two-colour gradient reuses the multi-step overload, so both produce the same kind
            // of PDF pattern.
            Visit(fill.ConvertToMultiStepLinear());
        }

        public void Visit(HatchFill hatchFill)
        {
            // The tile is rasterised at 300 dpi, which is 300/96 = 3.125 pixels per drawing unit.
            // A pattern size of (16, 8) gives a 50x25 pixel JPEG after the int casts.
            var ps = hatchFill.GetPatternSize();

            // The render runs on a thread-pool task and hands its bytes back through this source.
            // The .Result read when the pattern is created waits until SetResult has run.
            var resultImage = new TaskCompletionSource<byte[]>();
            Task.Run(async () =>
            {
                double scale = 300 / 96.0;
                var stream = new MemoryStream();
                await pageContent.PdfFile.ImageRenderer.RenderImage(
                    drawingContext =>
                    {
                        // The scale lets the pattern, drawn in drawing units, cover the enlarged
                        // bitmap.
                        drawingContext.StartTransform(AffineTransform.CreateScaleTransform(new(scale, scale)));
                        hatchFill.DrawPattern(drawingContext, true);
                        drawingContext.EndTransform();
                    }, stream, BitmapFormat.Jpeg, 300, (int)(ps.X * scale), (int)(ps.Y * scale), false);
                resultImage.SetResult(stream.ToArray());
            });
            // The tile box is the pattern size at the origin, not the shape box, so the hatch
            // repeats every ps.X by ps.Y units.
            var pattern = new PdfBitmapFill(pageContent.Page, new Rectangle2D(0, 0, ps.X, ps.Y),
                new BitmapFill { Image = resultImage.Task.Result }, transform);
            if (forStroke)
            {
                content.WriteLine($"/Pattern CS");
                content.WriteLine($"/P{pattern.Num} SCN");
            }
            else
            {
                content.WriteLine($"/Pattern cs");
                content.WriteLine($"/P{pattern.Num} scn");
            }
        }

        public void Visit(BitmapFill fill)
        {
            // Unlike the hatch tile, a bitmap uses the shape's box as its tile.
            var pattern = new PdfBitmapFill(pageContent.Page, box, fill, transform);
            if (forStroke)
            {
                content.WriteLine($"/Pattern CS");
                content.WriteLine($"/P{pattern.Num} SCN");
            }
            else
            {
                content.WriteLine($"/Pattern cs");
                content.WriteLine($"/P{pattern.Num} scn");
            }
        }
    }
}
