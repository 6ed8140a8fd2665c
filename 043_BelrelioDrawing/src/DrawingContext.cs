/*
 * Draws shapes, text and images onto a SkiaSharp canvas, and also answers measuring, hit-testing,
 * path-length and boolean-geometry queries. A frame begins with StartDraw, which sets the target
 * canvas and resets the transform and opacity stacks, and ends with EndDraw. Both calls are passed
 * on to two object managers, which turn geometry into SKPath and image data into SKImage through
 * LoadObject. Opacity is applied either as canvas layers or, with layers off, by multiplying a
 * running value into every paint. Start and End calls for transforms and opacity layers must nest,
 * because each End pops the state its Start pushed.
 */
using Belrelio.Core;
using System.Collections.Generic;
using System.Linq;


namespace Belrelio.Drawing
{
    using SkiaSharp;

    public class DrawingContext : IDrawingContext, ITextMeasure, IDrawingContext_Ex, IDrawingProcessor, IHitTestContext
    {
        private ObjectManager<DrawingGeometry, SKPath> geometryManager;
        private ObjectManager<ImageData, SKImage> imageManager;
        private SKPictureRecorder recorder;
        /// <summary>
        /// Multiplier passed to every paint when opacity layers are off; it starts at 1 and
        /// StartDraw resets it.
        /// </summary>
        private double currentOpacity = 1d;
        /// <summary>
        /// Holds the previous currentOpacity for each open StartOpacityLayer in non-layer mode.
        /// </summary>
        private Stack<double> opacities = new Stack<double>();
        private Stack<SKCanvas> canvases = new Stack<SKCanvas>();
        private Stack<SKPictureRecorder> recorders = new Stack<SKPictureRecorder>();
        private double layerOpacity = 1d;
        /// <summary>
        /// Composite of all open StartTransform calls; transforms keeps the value from before each
        /// one, so EndTransform can restore it.
        /// </summary>
        private AffineTransform currentTransform = AffineTransform.CreateIdentity();
        private Stack<AffineTransform> transforms = new Stack<AffineTransform>();

        public DrawingContext(int liveCount = 1)
        {
            LiveCount = liveCount;
            geometryManager = new ObjectManager<DrawingGeometry, SKPath>(liveCount);
            imageManager = new ObjectManager<ImageData, SKImage>(liveCount);
        }

        public int LiveCount
        {
            get;
        }

        public bool UseOpacityLayers
        {
            get;
            private set;
        }

        public SKCanvas Canvas
        {
            get;
            private set;
        }

        /// <summary>
        /// Every draw method writes to Canvas, so a canvas must be supplied here before drawing.
        /// All stacks are cleared, so state left open at the end of an earlier frame does not carry
        /// over.
        /// </summary>
        public void StartDraw(SKCanvas canvas = null, bool useOpacityLayers = true)
        {
            this.Canvas = canvas;
            this.UseOpacityLayers = useOpacityLayers;
            geometryManager.BeginDraw();
            imageManager.BeginDraw();
            currentTransform = AffineTransform.CreateIdentity();
            transforms.Clear();
            opacities.Clear();
            currentOpacity = 1;
            layerOpacity = 1;
            canvases.Clear();
            recorders.Clear();
            recorder = null;
        }

        /// <summary>
        /// Ends the frame for both object managers only; Canvas and the transform and opacity
        /// stacks are left as they are.
        /// </summary>
        public void EndDraw()
        {
            geometryManager.EndDraw();
            imageManager.EndDraw();
        }

        /// <summary>
        /// The fill is drawn before the outline, so the stroke lies on top. Each gets its own
        /// paint, built from the ellipse's corner points and the current opacity, and disposed
        /// right after the draw.
        /// </summary>
        public void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            SKRect r = GraphicsConverters.AsSKRect(new Rectangle2D(location, size));

            if (NotTransparent(fill))
                using (var paint = GraphicsConverters.AsSKPaint(fill, location, location + size, currentOpacity))
                    Canvas.DrawOval(r, paint);

            if (NotTransparent(pen))
                using (var paint = GraphicsConverters.AsSKPaint(pen, location, location + size, currentOpacity))
                    Canvas.DrawOval(r, paint);
        }

        /// <summary>
        /// A pen counts as visible only when it exists, has a stroke fill, has a width other than
        /// exactly 0, and has a stroke that FillPattern does not report as transparent.
        /// </summary>
        private bool NotTransparent(Pen pen)
        {
            return pen != null && pen.Stroke != null && pen.StrokeWidth != 0 && !FillPattern.IsFillTransparent(pen.Stroke);
        }

        private bool NotTransparent(FillPattern fill)
        {
            return fill != null && !FillPattern.IsFillTransparent(fill);
        }

        /// <summary>
        /// The SKPath comes from geometryManager and is not disposed here. Its tight bounds enclose
        /// the actual curve rather than its control points, and they give the corner points handed
        /// to both paints.
        /// </summary>
        public void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            SKPath path = geometryManager.LoadObject(geometry, g => GraphicsConverters.AsSKPath(g));

            SKRect tightBounds = path.ComputeTightBounds();

            if (NotTransparent(fill))
                using (var paint = GraphicsConverters.AsSKPaint(fill, new Vector2D(tightBounds.Left, tightBounds.Top), new Vector2D(tightBounds.Right, tightBounds.Bottom), currentOpacity))
                    Canvas.DrawPath(path, paint);

            if (NotTransparent(pen))
                using (var paint = GraphicsConverters.AsSKPaint(pen, new Vector2D(tightBounds.Left, tightBounds.Top), new Vector2D(tightBounds.Right, tightBounds.Bottom), currentOpacity))
                    Canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// When the image manager returns null, nothing is drawn. Otherwise the image is stretched
        /// to fill the given rectangle.
        /// </summary>
        public void DrawImage(ImageData image, Vector2D location, Vector2D size)
        {
            using (var paint = new SKPaint())
            {
                var img = imageManager.LoadObject(image, imageData => GraphicsConverters.AsSKImage(imageData));
                if (img != null)
                    Canvas.DrawImage(img, GraphicsConverters.AsSKRect(new Rectangle2D(location, size)), paint);
            }
        }

        /// <summary>
        /// The image's pixel width and height serve both as its size vector and as its pixel
        /// dimensions, with a fixed last argument of 96.
        /// </summary>
        public ImageSize MeasureImage(ImageData image)
        {
            var img = imageManager.LoadObject(image, imageData => GraphicsConverters.AsSKImage(imageData));

            return new ImageSize(new Vector2D(img.Width, img.Height), img.Width, img.Height, 96);
        }

        public void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            if (NotTransparent(pen))
                using (var paint = GraphicsConverters.AsSKPaint(pen, startPoint, endPoint, currentOpacity))
                    Canvas.DrawLine((float)startPoint.X, (float)startPoint.Y, (float)endPoint.X, (float)endPoint.Y, paint);
        }

        /// <summary>
        /// A radius of exactly 0 draws a plain rectangle; any other value rounds every corner with
        /// the same x and y radius.
        /// </summary>
        public void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            SKRect r = GraphicsConverters.AsSKRect(new Rectangle2D(location, size));

            if (NotTransparent(fill))
                using (var paint = GraphicsConverters.AsSKPaint(fill, location, location + size, currentOpacity))
                    if (cornerRadius == 0)
                        Canvas.DrawRect(r, paint);
                    else
                        Canvas.DrawRoundRect(r, (float)cornerRadius, (float)cornerRadius, paint);

            if (NotTransparent(pen))
                using (var paint = GraphicsConverters.AsSKPaint(pen, location, location + size, currentOpacity))
                    if (cornerRadius == 0)
                        Canvas.DrawRect(r, paint);
                    else
                        Canvas.DrawRoundRect(r, (float)cornerRadius, (float)cornerRadius, paint);
        }

        /// <summary>
        /// Lines are clipped to bounds, unlike the overload that takes a position.
        /// </summary>
        public void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat format = null)
        {
            DrawTextInternal(text, bounds, vAlign, textAlign, font, textFill, true);
        }

        /// <summary>
        /// The bounds are sized to the measured multi-line block, so line splitting in
        /// DrawTextInternal uses that width, and no clip is applied.
        /// </summary>
        public void DrawText(string text, Vector2D position, Font font, FillPattern textFill, TextFormat format = null)
        {
            if (string.IsNullOrEmpty(text))
                return;

            Vector2D textSize = TextMeasureUtilities.GetMultilineBlockSize(this, text, font);
            Rectangle2D bounds = new Rectangle2D(new Vector2D(position.X, position.Y), new Vector2D(textSize.X, textSize.Y));

            DrawTextInternal(text, bounds, VAlign.Top, TextAlign.Left, font, textFill, false);
        }

        /// <summary>
        /// Splits the text into lines that fit bounds.Width, then draws one baseline at a time,
        /// moving down by lineHeight after each line. It returns at once for empty text or an
        /// invisible fill.
        /// </summary>
        private void DrawTextInternal(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, bool clip)
        {
            if (string.IsNullOrEmpty(text) || !NotTransparent(textFill))
                return;

            using (var paint = GraphicsConverters.AsSKPaint(textFill, bounds.TopLeft, bounds.BottomRight, currentOpacity))
            {
                GraphicsConverters.SetFont(paint, font);
                string[] lines = TextMeasureUtilities.SplitTextWithTransfers(this, bounds.Width, text, font);

                SKFontMetrics metrics;
                paint.GetFontMetrics(out metrics);

                // Skia gives Ascent as a negative distance above the baseline, so Bottom minus
                // Ascent is the full line height. For example, Ascent -10 and Bottom 4 give 14.
                float lineHeight = metrics.Bottom - metrics.Ascent;
                float blockHeight = lineHeight * lines.Length;

                float spaceWidth = paint.MeasureText(".") / 2;

                float left = 0;
                float top = 0;
                // top is the baseline of the first line. For Top, with bounds.Top 0: 0 - (-10) =
                // 10. For Bottom, with bounds.Bottom 100 and two lines: 100 - 28 + 10 = 82, so the
                // last baseline is at 96 and its Bottom of 4 reaches 100.
                switch (vAlign)
                {
                    case VAlign.Top:
                        top = (float)bounds.Top - metrics.Ascent;
                        break;
                    // Centers the block. With Top 0, Height 100 and two lines: 0 + 50 + 14 - 14 -
                    // 4 = 46, so the block runs from 46 - 10 = 36 to 60 + 4 = 64, centered on 50.
                    case VAlign.Middle:
                        top = (float)(bounds.Top + bounds.Height / 2 + blockHeight / 2 - lineHeight * (lines.Length - 1) - metrics.Bottom);
                        break;
                    case VAlign.Bottom:
                        top = (float)(bounds.Bottom - blockHeight - metrics.Ascent);
                        break;
                }

                foreach (string s in lines)
                {
                    float textWidth = paint.MeasureText(s);
                    // Center keeps left alignment and shifts x by half the measured width; for
                    // example, bounds.Left 0, Width 100 and a 40-wide line give 30. Right instead
                    // anchors the end of the text at bounds.Right.
                    switch (textAlign)
                    {
                        case TextAlign.Left:
                            paint.TextAlign = SKTextAlign.Left;
                            left = (float)bounds.Left;
                            break;
                        case TextAlign.Center:
                            paint.TextAlign = SKTextAlign.Left;
                            left = (float)(bounds.Left + bounds.Width / 2 - textWidth / 2);
                            break;
                        case TextAlign.Right:
                            paint.TextAlign = SKTextAlign.Right;
                            left = (float)bounds.Right;
                            break;
                    }

                    // Save and Restore around each line keep the clip from reaching later draw
                    // calls. The clip is not antialiased.
                    Canvas.Save();
                    if(clip)
                        Canvas.ClipRect(GraphicsConverters.AsSKRect(bounds), SKClipOperation.Intersect, false);
                    Canvas.DrawText(s, left, top, paint);
                    Canvas.Restore();
                    top += lineHeight;
                }
            }
        }

        /* ITextMeasure implementation */

        public Vector2D MeasureText(string text, Font font, TextFormat textFormat = null)
        {
            // Passes this context as the measurer, so the block size is built from this object's
            // own line measurements.
            return TextMeasureUtilities.GetMultilineBlockSize(this, text, font);
        }

        public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = null)
        {
            return TextMeasureUtilities.GetMultilineBlockSize(this, size, text, font);
        }

        /// <summary>
        /// The height uses the same Bottom minus Ascent line height as DrawTextInternal, so
        /// measured and drawn lines agree.
        /// </summary>
        public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null)
        {
            using (var paint = GraphicsConverters.AsSKPaint(font))
            {
                SKFontMetrics metrics;
                paint.GetFontMetrics(out metrics);
                float width = paint.MeasureText(text);
                float height = metrics.Bottom - metrics.Ascent;

                return new Vector2D(width, height);
            }
        }

        /// <summary>
        /// In layer mode, opacity 0.5 becomes alpha (byte)127.5 = 127, and a layer painted with
        /// that alpha is saved. Opacity 1 gives 255, so a plain Save is enough. In both cases
        /// EndOpacityLayer's Restore pops the layer together with any clip set here. Without
        /// layers, the opacity is multiplied into currentOpacity, so 0.5 inside 0.5 gives 0.25.
        /// Only layer mode applies clipGeometry.
        /// </summary>
        public void StartOpacityLayer(double opacity, Shadow shadow, DrawingGeometry clipGeometry)
        {
            if (UseOpacityLayers)
            {
                var color = SKColors.White.WithAlpha((byte)(opacity * 255));
                if (color.Alpha != 255)
                    using (var paint = new SKPaint())
                    {
                        paint.Color = color;
                        Canvas.SaveLayer(paint);
                    }
                else
                    Canvas.Save();

                if (clipGeometry != null)
                {
                    SKPath clipPath = geometryManager.LoadObject(clipGeometry,
                        g => GraphicsConverters.AsSKPath(g));
                    Canvas.ClipPath(clipPath, SKClipOperation.Intersect, false);
                }
            }
            else
            {
                opacities.Push(currentOpacity);
                currentOpacity = opacity * currentOpacity;
            }
        }

        public void StartOpacityLayer(double opacity, Shadow shadow)
        {
            StartOpacityLayer(opacity, shadow, null);
        }

        /// <summary>
        /// Takes the same branch as the matching StartOpacityLayer. UseOpacityLayers changes only
        /// in StartDraw, so within one frame both calls agree.
        /// </summary>
        public void EndOpacityLayer()
        {
            if (UseOpacityLayers)
                Canvas.Restore();
            else
                currentOpacity = opacities.Pop();
        }

        /// <summary>
        /// Composes the new transform with the running one and replaces the whole canvas matrix, so
        /// any matrix set on the canvas before StartDraw is overwritten. An opacity layer's Restore
        /// also restores the canvas matrix, so transforms and layers must nest inside each other.
        /// </summary>
        public void StartTransform(AffineTransform transform)
        {
            this.transforms.Push(currentTransform);
            currentTransform = transform * this.currentTransform;
            Canvas.SetMatrix(GraphicsConverters.AsSKMatrix(currentTransform));
        }

        /// <summary>
        /// Pops the value saved by the matching StartTransform; an extra call throws, because
        /// Stack.Pop fails on an empty stack.
        /// </summary>
        public void EndTransform()
        {
            currentTransform = transforms.Pop();
            Canvas.SetMatrix(GraphicsConverters.AsSKMatrix(currentTransform));
        }

        public void StartElement(object element)
        {

        }

        public void EndElement(object element)
        {

        }

        // IDrawingContext_Ex implementation

        public Rectangle2D ComputeBounds(DrawingGeometry geometry)
        {
            return GraphicsConverters.AsRectangle2D(geometryManager.LoadObject(geometry, g => GraphicsConverters.AsSKPath(g)).TightBounds);
        }

        /// <summary>
        /// Builds a square of side 2 * tolerance centered on point; for example, point (10,10) with
        /// tolerance 2 gives the square from (8,8) to (12,12). It reports a hit when the square's
        /// intersection with the path is not empty.
        /// </summary>
        public bool HitTestFill(DrawingGeometry geometry, Vector2D point, double tolerance)
        {
            var path = geometryManager.LoadObject(geometry, g => GraphicsConverters.AsSKPath(g));
            using (var c = GraphicsConverters.AsSKPath(new DrawingRectangleGeometry(point - new Vector2D(tolerance, tolerance), new Vector2D(tolerance * 2, tolerance * 2), 0)))
            {
                using (SKPath p = path.Op(c, SKPathOp.Intersect))
                {
                    return !p.IsEmpty;
                }
            }
        }

        /// <summary>
        /// Passes the same tolerance square to HitGeometryTester, with null as the last argument.
        /// </summary>
        public bool HitTestStroke(DrawingGeometry geometry, Vector2D point, double tolerance)
        {
            return HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(point - new Vector2D(tolerance, tolerance), new Vector2D(tolerance * 2, tolerance * 2)), geometry, null);
        }

        /// <summary>
        /// Returns one alpha byte per pixel in row-major order, so in an image 3 pixels wide, pixel
        /// (1,2) lands at index 2*3+1 = 7. Any exception while converting or reading the image
        /// yields null.
        /// </summary>
        public byte[] ExtractAlphaChannel(ImageData image)
        {
            try
            {
                using (var bitmap = GraphicsConverters.AsSKBitmap(image))
                {
                    byte[] imageData = new byte[bitmap.Width * bitmap.Height];
                    for (int y = 0; y < bitmap.Height; y++)
                        for (int x = 0; x < bitmap.Width; x++)
                        {
                            imageData[y * bitmap.Width + x] = bitmap.GetPixel(x, y).Alpha;
                        }
                    return imageData;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Lays out lines the same way as DrawTextInternal, but turns each line's glyph outline
        /// into geometry instead of drawing it. The group uses the even-odd rule, and empty text
        /// yields an empty group rather than null.
        /// </summary>
        private DrawingGeometry GetTextGeometryInternal(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font)
        {
            DrawingGeometryGroup textGroup = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);

            if (!string.IsNullOrEmpty(text))
            {
                using (var paint = new SKPaint())
                {
                    GraphicsConverters.SetFont(paint, font);
                    paint.IsAntialias = true;
                    string[] lines = TextMeasureUtilities.SplitTextWithTransfers(this, bounds.Width, text, font);

                    SKFontMetrics metrics;
                    paint.GetFontMetrics(out metrics);

                    float lineHeight = metrics.Bottom - metrics.Ascent;
                    float blockHeight = lineHeight * lines.Length;

                    float spaceWidth = paint.MeasureText(".") / 2;

                    float left = 0;
                    float top = 0;
                    switch (vAlign)
                    {
                        case VAlign.Top:
                            top = (float)bounds.Top - metrics.Ascent;
                            break;
                        case VAlign.Middle:
                            top = (float)(bounds.Top + bounds.Height / 2 + blockHeight / 2 - lineHeight * (lines.Length - 1) - metrics.Bottom);
                            break;
                        case VAlign.Bottom:
                            top = (float)(bounds.Bottom - blockHeight - metrics.Ascent);
                            break;
                    }

                    foreach (string s in lines)
                    {
                        float textWidth = paint.MeasureText(s);
                        switch (textAlign)
                        {
                            case TextAlign.Left:
                                paint.TextAlign = SKTextAlign.Left;
                                left = (float)bounds.Left;
                                break;
                            case TextAlign.Center:
                                paint.TextAlign = SKTextAlign.Left;
                                left = (float)(bounds.Left + bounds.Width / 2 - textWidth / 2);
                                break;
                            case TextAlign.Right:
                                paint.TextAlign = SKTextAlign.Right;
                                left = (float)bounds.Right;
                                break;
                        }

                        DrawingGeometry lineGeometry = GraphicsConverters.AsDrawingGeometry(paint.GetTextPath(s, left, top));
                        textGroup.Add(lineGeometry);
                        top += lineHeight;
                    }
                }
            }

            return textGroup;
        }

        public DrawingGeometry GetTextGeometry(string text, Vector2D position, Font font, TextFormat textFormat = null)
        {
            // Lays the text out from position in a 10000 by 10000 box, so 10000 is the width used
            // for line splitting.
            return GetTextGeometryInternal(text, new Rectangle2D(position, new Vector2D(10000, 10000)), VAlign.Top, TextAlign.Left, font);
        }

        public DrawingGeometry GetTextGeometry(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, TextFormat textFormat = null)
        {
            return GetTextGeometryInternal(text, bounds, vAlign, textAlign, font);
        }

        /// <summary>
        /// Both inputs are built into new SKPaths, which are disposed after the Skia path
        /// operation. The result is converted back before its using block disposes it.
        /// </summary>
        private DrawingGeometry BinaryOperation(DrawingGeometry a, DrawingGeometry b, SKPathOp op)
        {
            using (var pA = GeometryBuilder.BuildGeometry(a))
            {
                using (var pB = GeometryBuilder.BuildGeometry(b))
                {
                    using (var intersect = pA.Op(pB, op))
                    {
                        return GraphicsConverters.AsDrawingGeometry(intersect);
                    }
                }
            }
        }

        public DrawingGeometry Intersect(DrawingGeometry a, DrawingGeometry b)
        {
            return BinaryOperation(a, b, SKPathOp.Intersect);
        }

        public DrawingGeometry Substract(DrawingGeometry a, DrawingGeometry b)
        {
            return BinaryOperation(a, b, SKPathOp.Difference);
        }

        public DrawingGeometry Union(DrawingGeometry a, DrawingGeometry b)
        {
            return BinaryOperation(a, b, SKPathOp.Union);
        }


        /// <summary>
        /// Measures the path's first contour only, without closing it.
        /// </summary>
        public double GetPathLenght(DrawingGeometry geometry)
        {
            var path = geometryManager.LoadObject(geometry, g => GraphicsConverters.AsSKPath(g));
            using (SKPathMeasure measure = new SKPathMeasure(path, false))
            {
                return measure.Length;
            }
        }

        /// <summary>
        /// Skia pins the distance to the contour's length, so values past either end give the end
        /// point. The tangent comes back as a unit direction vector.
        /// </summary>
        public PathPointAtLenght GetPathPointAtLenght(DrawingGeometry geometry, double lenght)
        {
            var path = geometryManager.LoadObject(geometry, g => GraphicsConverters.AsSKPath(g));
            using (SKPathMeasure measure = new SKPathMeasure(path, false))
            {
                SKPoint position, tangent;
                measure.GetPositionAndTangent((float)lenght, out position, out tangent);
                return new PathPointAtLenght(GraphicsConverters.AsVector2D(position), GraphicsConverters.AsVector2D(tangent));
            }
        }
    }
}
