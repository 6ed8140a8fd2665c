/*
 * Implements the drawing and text-measuring interfaces on a single Direct2D render target. Shapes
 * become Direct2D geometries that are filled and then stroked. Text is split into lines, and each
 * line is placed by measuring it with DirectWrite. Images are decoded through WIC. Two stacks hold
 * nested state: transforms, whose top is written into the render target's transform on every
 * change, and opacities, whose top is multiplied into every brush and bitmap draw. Start and End
 * calls must be balanced, because only the constructor's base entries keep the stacks from running
 * empty.
 */
using Belrelio.Drawing;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using SharpDX.DXGI;
using SharpDX.Mathematics.Interop;
using SharpDX.WIC;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using FontStyle = SharpDX.DirectWrite.FontStyle;
using TextAlignment = SharpDX.DirectWrite.TextAlignment;

namespace Belrelio.Drawing
{
    public class Direct2DDrawingContext : IDrawingContext, ITextMeasure
    {
        private RenderTarget renderTarget;
        private Stack<Belrelio.AffineTransform> transforms = new Stack<AffineTransform>();
        private Stack<double> opacities = new Stack<double>();

        /// <summary>
        /// Turns on ClearType text and seeds both stacks with a scale of 1 and an opacity of 1.
        /// This keeps currentTransform and currentOpacity valid before any Start call.
        /// </summary>
        public Direct2DDrawingContext(RenderTarget renderTarget)
        {
            this.renderTarget = renderTarget;
            renderTarget.TextAntialiasMode = SharpDX.Direct2D1.TextAntialiasMode.Cleartype;
            double dpiScale = 1;
            using (var screenGraphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
            }
            transforms.Push(AffineTransform.CreateScaleTransform(new Vector2D(dpiScale, dpiScale)));
            opacities.Push(1);
        }

        public void StartElement(object element)
        {
        }
        public void EndElement(object element)
        {
        }

        public void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            this.DrawGeometry(new DrawingRectangleGeometry(location, size, cornerRadius), fill, pen);
        }

        public void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            this.DrawGeometry(new DrawingEllipseGeometry(location, size), fill, pen);
        }
        public void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            this.DrawGeometry(new DrawingLineGeometry(startPoint, endPoint), null, pen);
        }
        /// <summary>
        /// Converts the geometry once and takes its bounds, so gradient brushes for both fill and
        /// stroke span the shape. Direct2D gives edges, so width and height are derived: left 10
        /// and right 60 give width 50. The fill is drawn before the stroke, so the stroke sits on
        /// top. A null fill becomes a transparent brush, and a null pen gives a transparent stroke
        /// of width 0.
        /// </summary>
        public void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            using (var geometryResource = Direct2DConverter.ConvertGeometry(renderTarget, geometry))
            {
                var rect = geometryResource.GetBounds();

                var r2D = new Rectangle2D(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);

                using (var strokeBrush = Direct2DConverter.ConvertBrush(renderTarget, pen?.Stroke, r2D, currentOpacity))
                using (var strokeStyle = Direct2DConverter.ConvertLinePattern(renderTarget, pen?.StrokePattern))
                using (var fillBrush = Direct2DConverter.ConvertBrush(renderTarget, fill, r2D, currentOpacity))
                {
                    float strokeWidth = (pen != null)
                        ? (float)pen.StrokeWidth
                        : 0;

                    renderTarget.FillGeometry(geometryResource, fillBrush);
                    renderTarget.DrawGeometry(geometryResource, strokeBrush, strokeWidth, strokeStyle);
                }
            }
        }
        /// <summary>
        /// Wraps the text to the bounds width. Lines are stacked at a fixed height measured from a
        /// single ".", so every line gets the same height whatever it contains.
        /// </summary>
        public void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat)
        {
            var split = TextMeasureUtilities.SplitTextWithTransfers(this, bounds.Width, text, font);

            var lineHeight = this.MeasureTextLine(".", font, textFormat).Y;
            var textHeight = lineHeight * split.Length;

            // Sets the vertical start of the whole block. With a line height of 20, three lines,
            // top 10 and height 100, Center gives (100 - 60) / 2 + 10 = 30. A value outside the
            // three cases leaves it at 0.
            double cy = 0;

            switch (vAlign)
            {
                case VAlign.Top:
                    cy = (float)bounds.Top;
                    break;
                case VAlign.Center:
                    cy = (bounds.Height - textHeight) / 2f + bounds.Top;
                    break;
                case VAlign.Bottom:
                    cy = bounds.Bottom - textHeight;
                    break;
            }

            double cx = 0;
            foreach (string line in split)
            {
                var textWidth = this.MeasureTextLine(line, font, textFormat).X;

                switch (textAlign)
                {
                    case TextAlign.Left:
                        cx = (float)bounds.Left;
                        break;
                    case TextAlign.Center:
                        cx = (bounds.Width - textWidth) / 2 + bounds.Left;
                        break;
                    case TextAlign.Right:
                        cx = bounds.Right - textWidth;
                        break;
                }

                // The format is forced to left and top alignment, and the layout box is 10000 by
                // 10000. DirectWrite then draws the line exactly at (cx, cy) instead of aligning
                // it again. The brush uses the whole text bounds, so a gradient spans every line.
                using (var tempTextFormat = Direct2DConverter.ConvertTextFormat(Direct2DFactoryManager.Current.DwFactory, font, TextAlign.Left, VAlign.Top))
                using (var brush = Direct2DConverter.ConvertBrush(renderTarget, textFill, bounds, currentOpacity))
                {
                    var rawbounds = Direct2DConverter.ConvertRectangle(new Rectangle2D(cx, cy, 10000, 10000));

                    renderTarget.DrawText(line, tempTextFormat,
                        rawbounds,
                        brush
                        );
                }

                cy += lineHeight;
            }
        }

        /// <summary>
        /// Draws nothing for null or empty text. Otherwise it sizes a box from the multiline block
        /// measurement and draws the text top-aligned inside it.
        /// </summary>
        public void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat)
        {

            if (!String.IsNullOrEmpty(text))
            {
                var mSize = TextMeasureUtilities.GetMultilineBlockSize(this, text, font);

                this.DrawText(text, new Rectangle2D(position, mSize), VAlign.Top, textAlign, font, textFill, textFormat);

            }
        }
        /// <summary>
        /// Decodes the first frame of the encoded bytes with WIC and converts it to premultiplied
        /// 32-bit BGRA for Direct2D. It then stretches the image from location to location plus
        /// size, using nearest-neighbor sampling and the current opacity.
        /// </summary>
        public void DrawImage(ImageData image, Vector2D location, Vector2D size)
        {
            using (var stream = new MemoryStream(image.ImageStream))
            using (var wicStream = new WICStream(Direct2DFactoryManager.Current.WicFactory, stream))
            using (var bitmapDecoder = new BitmapDecoder(Direct2DFactoryManager.Current.WicFactory, wicStream, DecodeOptions.CacheOnLoad))
            using (var bitmapFrameDecode = bitmapDecoder.GetFrame(0))
            using (var bitmapSource = new BitmapSource(bitmapFrameDecode.NativePointer))
            using (SharpDX.WIC.FormatConverter converter = new SharpDX.WIC.FormatConverter(Direct2DFactoryManager.Current.WicFactory))
            {
                converter.Initialize(bitmapSource, SharpDX.WIC.PixelFormat.Format32bppPBGRA);
                var bitmap = SharpDX.Direct2D1.Bitmap.FromWicBitmap(renderTarget, converter);

                var rect = new SharpDX.Mathematics.Interop.RawRectangleF((float)location.X, (float)location.Y,
                    (float)(location.X + size.X), (float)(location.Y + size.Y));

                renderTarget.DrawBitmap(bitmap, rect, (float)currentOpacity, SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor);
            }
        }
        private AffineTransform currentTransform => transforms.Peek();
        /// <summary>
        /// The new top combines the given transform with the one already in effect, so nested
        /// transforms accumulate. EndTransform pops it and writes the outer transform back to the
        /// render target.
        /// </summary>
        public void StartTransform(AffineTransform transform)
        {
            transforms.Push(transform * currentTransform);
            ApplyState();
        }
        public void EndTransform()
        {
            transforms.Pop();
            ApplyState();
        }
        private double currentOpacity => opacities.Peek();
        /// <summary>
        /// The product with the enclosing opacity (0.5 inside 0.8 gives 0.4) is only read when
        /// brushes and bitmaps are created. It therefore affects only drawing calls made after this
        /// point.
        /// </summary>
        public void StartOpacityLayer(double opacity, Shadow shadow)
        {
            opacities.Push(opacity * currentOpacity);
        }

        public void EndOpacityLayer()
        {
            opacities.Pop();
        }


        /// <summary>
        /// Lays the text out in a 10000 by 10000 box with the font and returns DirectWrite's
        /// measured width and height.
        /// </summary>
        public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat)
        {
            using (var tempTextFormat = Direct2DConverter.ConvertTextFormat(Direct2DFactoryManager.Current.DwFactory, font, TextAlign.Left, VAlign.Top))
            using (var textLayout = new TextLayout(Direct2DFactoryManager.Current.DwFactory, text, tempTextFormat, 10000, 10000))
                return new Vector2D(textLayout.Metrics.Width, textLayout.Metrics.Height);
        }
        public Vector2D MeasureText(string text, Font font, TextFormat textFormat)
        {
            return TextMeasureUtilities.GetMultilineBlockSize(this, text, font);
        }
        public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat)
        {
            return TextMeasureUtilities.GetMultilineBlockSize(this, size, text, font);
        }
        /// <summary>
        /// Reads only the pixel size of the first frame and reports it with a fixed resolution of
        /// 96.
        /// </summary>
        public ImageSize MeasureImage(ImageData image)
        {
            using (var stream = new MemoryStream(image.ImageStream))
            using (var wicStream = new WICStream(Direct2DFactoryManager.Current.WicFactory, stream))
            using (var bitmapDecoder = new BitmapDecoder(Direct2DFactoryManager.Current.WicFactory, wicStream, DecodeOptions.CacheOnLoad))
            using (var bitmapFrameDecode = bitmapDecoder.GetFrame(0))
            {
                return new ImageSize(new Vector2D(bitmapFrameDecode.Size.Width, bitmapFrameDecode.Size.Height),
                    bitmapFrameDecode.Size.Width, bitmapFrameDecode.Size.Height, 96);
            }
        }

        /// <summary>
        /// Writes the top of the transform stack into the render target. It must run after every
        /// push or pop so later draws use the right transform.
        /// </summary>
        private void ApplyState()
        {
            renderTarget.Transform = Direct2DConverter.ConvertTransform(currentTransform);
        }
    }
}
