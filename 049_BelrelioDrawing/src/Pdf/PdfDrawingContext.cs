using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Belrelio.Drawing.Pdf
{
    /// <summary>
    /// Draws onto one PDF page by writing path, text and image operators into the page's content
    /// stream. The stream starts with a transform from drawing units (y down, Dpi per inch) to
    /// points (y up), so everything after it is written in drawing units; StartTransform and
    /// opacity layers nest with q and Q. Fills go through FillConverter, which needs the whole
    /// transform to the page for its patterns, so that transform is tracked here as well.
    /// </summary>
    public class PdfDrawingContext : IDrawingContext, IDrawingContext_Ex
    {
        private readonly StreamWriter content;
        private readonly AffineTransform pageTransform;
        private AffineTransform transform;
        private readonly Stack<AffineTransform> transforms = new Stack<AffineTransform>();
        private double opacity = 1;
        private readonly Stack<double> opacities = new Stack<double>();
        private readonly Dictionary<Tuple<double, double>, PdfGState> gStates = new Dictionary<Tuple<double, double>, PdfGState>();

        public PdfDrawingContext(PdfPageContent contentPage, Vector2D size, double dpi)
        {
            ContentPage = contentPage;
            Size = size;
            Dpi = dpi;
            content = contentPage.Content;
            // A page of height H units: (x, y) goes to (x * 72 / dpi, (H - y) * 72 / dpi).
            var scale = 72 / dpi;
            pageTransform = AffineTransform.CreateScaleTransform(new Vector2D(scale, -scale)) *
                AffineTransform.CreateTranslateTransform(new Vector2D(0, size.Y * scale));
            transform = pageTransform;
            content.WriteLine(FormatTransform(pageTransform) + " cm");
        }

        /// <summary>
        /// The page content stream this context writes to; its Page is the page object.
        /// </summary>
        public PdfPageContent ContentPage { get; }

        /// <summary>
        /// Page size in drawing units.
        /// </summary>
        public Vector2D Size { get; }

        public double Dpi { get; }

        /// <summary>
        /// Called with each element that StartElement receives, e.g. to add its hyperlink.
        /// </summary>
        public Action<object> StartElementAction { get; set; }

        private PdfFile PdfFile => ContentPage.PdfFile;

        /// <summary>
        /// Adds a link to the url over bounds, given in page drawing units.
        /// </summary>
        public void AddLink(Rectangle2D bounds, string url)
        {
            ContentPage.Page.AddLink(ToPageRectangle(bounds), url);
        }

        /// <summary>
        /// Adds a link over bounds whose destination is set later with SetLinkContent.
        /// </summary>
        public PdfAnnotation AddLink(Rectangle2D bounds)
        {
            return ContentPage.Page.AddLink(ToPageRectangle(bounds));
        }

        private Rectangle2D ToPageRectangle(Rectangle2D bounds)
        {
            var p1 = pageTransform.Apply(bounds.Location);
            var p2 = pageTransform.Apply(bounds.BottomRight);
            return new Rectangle2D(new Vector2D(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y)),
                new Vector2D(Math.Abs(p2.X - p1.X), Math.Abs(p2.Y - p1.Y)));
        }

        /// <summary>
        /// Renders the image at size pixels through the file's image renderer and returns it as
        /// JPEG data.
        /// </summary>
        public static byte[] RenderImageToJpg(PdfFile file, ImageData image, Vector2D size)
        {
            var stream = new MemoryStream();
            file.ImageRenderer.RenderImageSync(context => context.DrawImage(image, Vector2D.Empty, size),
                stream, BitmapFormat.Jpeg, file.Dpi, Math.Max(1, (int)Math.Ceiling(size.X)), Math.Max(1, (int)Math.Ceiling(size.Y)), false);
            return stream.ToArray();
        }

        public void StartElement(object element)
        {
            StartElementAction?.Invoke(element);
        }

        public void EndElement(object element)
        {
        }

        public void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            if (cornerRadius > 0)
            {
                DrawGeometry(DrawingPathUtilities.ConvertRectangleToPath(location, size, cornerRadius), fill, pen);
                return;
            }
            var bounds = new Rectangle2D(location, size);
            Paint(() => content.WriteLine($"{PdfFile.FormatVector(location)} {PdfFile.FormatVector(size)} re"), bounds, fill, pen);
        }

        public void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            DrawGeometry(DrawingPathUtilities.ConvertEllipseToPath(location, size), fill, pen);
        }

        public void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            var bounds = new Rectangle2D(new Vector2D(Math.Min(startPoint.X, endPoint.X), Math.Min(startPoint.Y, endPoint.Y)),
                new Vector2D(Math.Abs(endPoint.X - startPoint.X), Math.Abs(endPoint.Y - startPoint.Y)));
            Paint(() =>
            {
                content.WriteLine($"{PdfFile.FormatVector(startPoint)} m");
                content.WriteLine($"{PdfFile.FormatVector(endPoint)} l");
            }, bounds, null, pen);
        }

        public void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            if (geometry == null)
                return;
            new PathPainter(this, geometry.BoundingBox, fill, pen).Draw(geometry);
        }

        /// <summary>
        /// Paints each path of a geometry; fills use the bounds of the whole geometry, so a
        /// gradient spans all of its parts.
        /// </summary>
        private class PathPainter : GeometryPainter
        {
            private readonly PdfDrawingContext context;
            private readonly Rectangle2D bounds;

            public PathPainter(PdfDrawingContext context, Rectangle2D bounds, FillPattern fill, Pen pen) : base(fill, pen, 1)
            {
                this.context = context;
                this.bounds = bounds;
            }

            public override void DrawPath(Path path, FillPattern fill, Pen pen, double opacity)
            {
                context.Paint(() => PdfPathBuilder.Build(path, context.content), bounds, fill, pen);
            }
        }

        /// <summary>
        /// Collects the paths of a clip geometry, so they can be written as one clipping path.
        /// </summary>
        private class PathCollector : GeometryPainter
        {
            public PathCollector() : base(null, null, 1)
            {
            }

            public List<Path> Paths { get; } = new List<Path>();

            public override void DrawPath(Path path, FillPattern fill, Pen pen, double opacity)
            {
                Paths.Add(path);
            }
        }

        /// <summary>
        /// Writes one painted path inside q and Q: alpha, fill color, pen, the path, then f*, S or
        /// B* (even-odd fill, as the SVG export). Nothing is written when both fill and pen are
        /// transparent.
        /// </summary>
        private void Paint(Action buildPath, Rectangle2D bounds, FillPattern fill, Pen pen)
        {
            var doFill = !FillPattern.IsFillTransparent(fill);
            var doStroke = !Pen.IsPenTransparent(pen);
            if (!doFill && !doStroke)
                return;
            content.WriteLine("q");
            SetAlpha(doFill ? GetAlpha(fill) : 1, doStroke ? GetAlpha(pen.Stroke) : 1);
            if (doFill)
            {
                FillConverter.SetFill(fill, ContentPage, false, bounds, transform);
            }
            if (doStroke)
            {
                SetPen(pen, bounds);
            }
            buildPath();
            content.WriteLine(doFill && doStroke ? "B*" : doFill ? "f*" : "S");
            content.WriteLine("Q");
        }

        private void SetPen(Pen pen, Rectangle2D bounds)
        {
            FillConverter.SetFill(pen.Stroke, ContentPage, true, bounds, transform);
            content.WriteLine($"{PdfFile.FormatDouble(pen.StrokeWidth)} w");
            var cap = pen.StrokeCap == StrokeCap.Round ? 1 : pen.StrokeCap == StrokeCap.Square ? 2 : 0;
            var join = pen.StrokeJoin == StrokeJoin.Round ? 1 : pen.StrokeJoin == StrokeJoin.Bevel ? 2 : 0;
            content.WriteLine($"{cap} J {join} j");
            if (pen.StrokePattern != null && !pen.StrokePattern.IsSolid)
            {
                // Dash lengths are in drawing units, as in the SVG export.
                content.WriteLine($"[{string.Join(" ", pen.StrokePattern.DashWidths.Select(PdfFile.FormatDouble))}] {PdfFile.FormatDouble(pen.StrokePatternOffset)} d");
            }
        }

        private static double GetAlpha(FillPattern fill)
        {
            return fill is SolidFill solidFill ? solidFill.Color.A / 255.0 : 1;
        }

        /// <summary>
        /// Selects a graphics state with the given alphas times the opacity of the open layers.
        /// Nothing is written when both are opaque, so the state of the enclosing layer stays.
        /// </summary>
        private void SetAlpha(double fillAlpha, double strokeAlpha)
        {
            if (fillAlpha >= 1 && strokeAlpha >= 1)
                return;
            WriteGState(opacity * fillAlpha, opacity * strokeAlpha);
        }

        private void WriteGState(double fillAlpha, double strokeAlpha)
        {
            var key = Tuple.Create(Math.Round(fillAlpha, 3), Math.Round(strokeAlpha, 3));
            PdfGState state;
            if (!gStates.TryGetValue(key, out state))
            {
                state = new PdfGState(PdfFile, key.Item1, key.Item2);
                gStates.Add(key, state);
                ContentPage.Page.AddGState(state);
            }
            content.WriteLine($"/GS{state.Num} gs");
        }

        /// <summary>
        /// Writes the text with the standard font that matches each run's font, at the places the
        /// file's processor lays the runs out.
        /// </summary>
        public void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat format = null)
        {
            if (string.IsNullOrEmpty(text) || FillPattern.IsFillTransparent(textFill))
                return;
            var runs = PdfFile.Processor.GetRuns(text, bounds, vAlign, textAlign, font, format);
            if (runs == null || runs.Length == 0)
                return;
            content.WriteLine("q");
            SetAlpha(GetAlpha(textFill), 1);
            FillConverter.SetFill(textFill, ContentPage, false, bounds, transform);
            content.WriteLine("BT");
            PdfFont currentFont = null;
            double currentSize = 0;
            foreach (var run in runs)
            {
                if (run.StartCharIndex < 0 || run.Lenght <= 0 || run.StartCharIndex >= text.Length)
                    continue;
                var runText = text.Substring(run.StartCharIndex, Math.Min(run.Lenght, text.Length - run.StartCharIndex));
                var runFont = GetRunFont(font, format, run.StartCharIndex);
                var pdfFont = ContentPage.GetFontForText(runFont, runText);
                if (pdfFont != currentFont || runFont.FontSize != currentSize)
                {
                    content.WriteLine($"/Font{pdfFont.Num} {PdfFile.FormatDouble(runFont.FontSize)} Tf");
                    currentFont = pdfFont;
                    currentSize = runFont.FontSize;
                }
                // The text matrix turns the glyphs upright again under the flipped page transform;
                // run positions are on the baseline.
                content.WriteLine($"1 0 0 -1 {PdfFile.FormatVector(run.Position)} Tm");
                content.WriteLine($"{pdfFont.Encode(runText)} Tj");
            }
            content.WriteLine("ET");
            content.WriteLine("Q");
        }

        /// <summary>
        /// The font of the text run that holds the character, or the font itself.
        /// </summary>
        private static Font GetRunFont(Font font, TextFormat format, int index)
        {
            if (TextFormat.IsEmptyOrNull(format))
                return font;
            var textRun = format.Runs.FirstOrDefault(r => r.StartIndex <= index && index < r.StartIndex + r.Lenght);
            if (textRun == null)
                return font;
            return new Font(textRun.FontFamily ?? font.FontFamily, textRun.FontSize > 0 ? textRun.FontSize : font.FontSize,
                textRun.IsBold ?? font.IsBold, textRun.IsItalic ?? font.IsItalic);
        }

        public void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat format = null)
        {
            if (string.IsNullOrEmpty(text))
                return;
            // The box is the measured size of the text, as in the other drawing contexts.
            var size = MeasureText(text, font, format);
            DrawText(text, new Rectangle2D(position, size), VAlign.Top, textAlign, font, textFill, format);
        }

        /// <summary>
        /// JPEG data is embedded as it is; other images are rendered to JPEG, and their alpha
        /// channel becomes a soft mask.
        /// </summary>
        public void DrawImage(ImageData image, Vector2D location, Vector2D size)
        {
            if (image == null || image.ImageStream == null || image.ImageStream.Length == 0)
                return;
            var info = PdfFile.Processor.MeasureImage(image);
            var pixels = info.PixelWidth > 0 && info.PixelHeight > 0 ? new Vector2D(info.PixelWidth, info.PixelHeight) : info.Size;
            var page = ContentPage.Page;
            PdfImage pdfImage;
            if (image.ImageStream.Length > 1 && image.ImageStream[0] == 0xFF && image.ImageStream[1] == 0xD8)
            {
                pdfImage = new PdfImage(page, pixels, image, null, true);
            }
            else
            {
                var alpha = PdfFile.Processor.ExtractAlphaChannel(image);
                PdfImageMask mask = null;
                if (alpha != null && alpha.Length == (int)pixels.X * (int)pixels.Y && alpha.Any(b => b != 255))
                {
                    mask = new PdfImageMask(page, pixels, new ImageData(alpha));
                }
                pdfImage = new PdfImage(page, pixels, new ImageData(RenderImageToJpg(PdfFile, image, pixels)), mask, true);
            }
            content.WriteLine("q");
            if (opacity < 1)
            {
                WriteGState(opacity, opacity);
            }
            // The image's unit square, first row at the top, onto the box.
            content.WriteLine($"{PdfFile.FormatDouble(size.X)} 0 0 {PdfFile.FormatDouble(-size.Y)} {PdfFile.FormatDouble(location.X)} {PdfFile.FormatDouble(location.Y + size.Y)} cm /X{pdfImage.Num} Do");
            content.WriteLine("Q");
        }

        public void StartTransform(AffineTransform transform)
        {
            transforms.Push(this.transform);
            this.transform = transform * this.transform;
            content.WriteLine("q");
            content.WriteLine(FormatTransform(transform) + " cm");
        }

        public void EndTransform()
        {
            content.WriteLine("Q");
            transform = transforms.Pop();
        }

        /// <summary>
        /// Opacity of nested layers multiplies. The shadow is not drawn.
        /// </summary>
        public void StartOpacityLayer(double opacity, Shadow shadow)
        {
            StartOpacityLayer(opacity, shadow, null);
        }

        /// <summary>
        /// Content until EndOpacityLayer is also clipped to clipGeometry when it is given.
        /// </summary>
        public void StartOpacityLayer(double opacity, Shadow shadow, DrawingGeometry clipGeometry)
        {
            opacities.Push(this.opacity);
            this.opacity *= opacity;
            content.WriteLine("q");
            if (this.opacity < 1)
            {
                WriteGState(this.opacity, this.opacity);
            }
            if (clipGeometry != null)
            {
                var collector = new PathCollector();
                collector.Draw(clipGeometry);
                if (collector.Paths.Count > 0)
                {
                    foreach (var path in collector.Paths)
                    {
                        PdfPathBuilder.Build(path, content);
                    }
                    content.WriteLine("W* n");
                }
            }
        }

        public void EndOpacityLayer()
        {
            content.WriteLine("Q");
            opacity = opacities.Pop();
        }

        public Vector2D MeasureText(string text, Font font, TextFormat textFormat = null)
        {
            return PdfFile.Processor.MeasureText(text, font, textFormat);
        }

        public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = null)
        {
            return PdfFile.Processor.MeasureText(text, font, size, textFormat);
        }

        public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null)
        {
            return PdfFile.Processor.MeasureTextLine(text, font, textFormat);
        }

        public ImageSize MeasureImage(ImageData image)
        {
            return PdfFile.Processor.MeasureImage(image);
        }

        /// <summary>
        /// The PDF matrix a b c d e f of the transform.
        /// </summary>
        private static string FormatTransform(AffineTransform t)
        {
            return $"{PdfFile.FormatDouble(t.M00)} {PdfFile.FormatDouble(t.M10)} {PdfFile.FormatDouble(t.M01)} {PdfFile.FormatDouble(t.M11)} {PdfFile.FormatDouble(t.M02)} {PdfFile.FormatDouble(t.M12)}";
        }
    }
}
