/*
 * Renders a drawing callback into a bitmap of the given pixel size and writes the result to a
 * stream. The background is painted first, then the callback draws through a DrawingContext, the
 * canvas is flushed, and the pixels are either encoded as PNG or JPEG or written as raw bytes.
 * RenderImage does this work synchronously and returns a Task that has already completed.
 */
using SkiaSharp;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
    public class ImageRenderer : IImageRenderer
    {
        public Task RenderImage(Action<IDrawingContext> draw, Stream stream, BitmapFormat format, double dpi, int width, int height, bool isTransparent)
        {
            RenderImageSync(draw, stream, format, dpi, width, height, isTransparent);
            // All rendering and writing are finished before this returns.
            return Task.FromResult(0);
        }

        
        public void RenderImageSync(Action<IDrawingContext> draw, Stream stream, BitmapFormat format, double dpi, int width, int height, bool isTransparent)
        {
            // The opaque flag is the inverse of isTransparent, matching the background painted
            // below.
            using (SKBitmap bitmap = new SKBitmap(width, height, !isTransparent))
            using (SKCanvas canvas = new SKCanvas(bitmap))
             {
                using (SKPaint paint = new SKPaint
                {
                    Color = isTransparent ? SKColors.White.WithAlpha(0)  : SKColors.White,
                    BlendMode = SKBlendMode.Src,
                })
                {
                    // The whole bitmap is painted before drawing so uncovered pixels are white, or clear when transparent.
                    canvas.DrawRect(new SKRect(0, 0, width, height), paint);
                }

                    DrawingContext drawingContext = new DrawingContext(1);
                    drawingContext.StartDraw(canvas, true);

                    draw(drawingContext);

                    drawingContext.EndDraw();

                    // Flushing before the pixels are read ensures all pending drawing is in the
                    // bitmap.
                    canvas.Flush();
                    {
                        SKEncodedImageFormat skFormat = SKEncodedImageFormat.Png;
                        bool encode = true;
                        switch (format)
                        {
                            case BitmapFormat.Jpeg:
                                skFormat = SKEncodedImageFormat.Jpeg;
                                break;
                            case BitmapFormat.Png:
                                skFormat = SKEncodedImageFormat.Png;
                                break;
                            // A BMP request is encoded as PNG.
                            case BitmapFormat.Bmp:
                                skFormat = SKEncodedImageFormat.Png;
                                break;
                            case BitmapFormat.RAWPreview:
                                // The raw layout is the three ASCII bytes R, A, W, then width and
                                // height as 4-byte ints in BitConverter's machine byte order, then
                                // each pixel as blue, green, red, alpha. A 2x1 image writes
                                // 3+4+4+8 = 19 bytes.
                                stream.Write(new byte[] { (byte)'R', (byte)'A', (byte)'W' }, 0, 3);
                                stream.Write(BitConverter.GetBytes((int)bitmap.Width), 0, 4);
                                stream.Write(BitConverter.GetBytes((int)bitmap.Height), 0, 4);
                                foreach (SKColor color in bitmap.Pixels)
                                {
                                    stream.Write(new byte[] { (byte)color.Blue, (byte)color.Green, (byte)color.Red, (byte)color.Alpha },0,4);
                                }
                                // Raw output is already complete, so the encoder below is skipped.
                                encode = false;

                                break;
                            default:
                                skFormat = SKEncodedImageFormat.Png;
                                break;
                         }

                        if (encode)
                        {
                            using (SKImage img = SKImage.FromBitmap(bitmap))
                            using (SKData p = img.Encode(skFormat, 100))
                            {
                                // The encoded bytes are copied to the caller's stream, which stays
                                // open.
                                p.AsStream(true).CopyTo(stream);
                            }
                        }
                       
                    }

             }
        }
    }
}
