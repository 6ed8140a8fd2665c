/*
 * Renders a drawing callback into a bitmap of the given pixel size and writes it to a stream,
 * either encoded as an image or in a raw layout. The asynchronous entry point runs the whole
 * render synchronously and returns an already completed task.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using SkiaSharp;

namespace Belrelio.Drawing.Skia
{
	public class SkiaImageRenderer : IImageRenderer
	{
		public Task RenderImage(Action<IDrawingContext> draw, Stream stream, BitmapFormat format, double dpi, int width, int height, bool isTransparent)
		{
			RenderImageSync(draw, stream, format, dpi, width, height, isTransparent);
			return Task.FromResult<int>(0);
		}

		public void RenderImageSync(Action<IDrawingContext> draw, Stream stream, BitmapFormat format, double dpi, int width, int height, bool isTransparent)
		{
			// The third argument marks the bitmap opaque when transparency is not requested.
			using (var bitmap = new SKBitmap(width, height, !isTransparent))
			{
				using (var canvas = new SKCanvas(bitmap))
				{
                    // The canvas is first filled with white, or white at zero alpha when
                    // transparent, so unpainted areas have a defined color.
                    using (var wcolor = new SKPaint() { Color = isTransparent ? SKColors.White.WithAlpha(0) : SKColors.White })
                    {
                        canvas.DrawRect(new SKRect(0, 0, width, height), wcolor);
                    }
				    var context = new SkiaDrawingContext(1);
				    // StartDraw comes before the callback draws and EndDraw after it; the canvas
				    // is then flushed before the pixels are read.
				    context.StartDraw(canvas);
				    draw(context);
				    context.EndDraw();
				    canvas.Flush();
                    SKEncodedImageFormat fmt = SKEncodedImageFormat.Png;
                    bool needsEncoding = true;
                    switch (format)
                    {
                        case BitmapFormat.Jpeg:
                            fmt = SKEncodedImageFormat.Jpeg;
                            break;
                        case BitmapFormat.Bmp:
                            fmt = SKEncodedImageFormat.Png;
                            break;
                        case BitmapFormat.Png:
                            fmt = SKEncodedImageFormat.Png;
                            break;
                        case BitmapFormat.Raw:
                            //записываем специальную шапку
                            byte[] magic = new byte[3] { 0x52, 0x41, 0x57 };
                            stream.Write(magic, 0, 3);
                            stream.Write(BitConverter.GetBytes(bitmap.Width), 0, 4);
                            stream.Write(BitConverter.GetBytes(bitmap.Height), 0, 4);

                            foreach (var clr in bitmap.Pixels)
                            {
                                stream.Write(new byte[4] { clr.Blue, clr.Green, clr.Red, clr.Alpha }, 0, 4);
                            }
                            needsEncoding = false;
                            break;
                        default:
                            fmt = SKEncodedImageFormat.Png;
                            break;
                    }
                    if (needsEncoding)
                    {
                        using (var snapshot = SKImage.FromBitmap(bitmap))
                        {
                            // Encoded formats are written at quality 100, which PNG ignores.
                            using (var data = snapshot.Encode(fmt, 100))
                                data.AsStream(true).CopyTo(stream);
                        }
                    }
				}
			}

			
		}
	}
}
