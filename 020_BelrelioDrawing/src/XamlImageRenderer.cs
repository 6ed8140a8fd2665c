/*
 * Renders caller drawing code into an encoded bitmap stream by way of WPF's visual tree.
 * RenderImageSync builds a Grid that holds an optional white backdrop and a Canvas, then lets the
 * draw callback fill the canvas through a XamlDrawingContext. It lays the grid out in
 * device-independent units, rasterises it with RenderTargetBitmap and passes the result to an
 * encoder chosen by format. RenderImage does all of this on the calling thread and returns an
 * already completed task. Because WPF elements are created, the caller must be on an STA thread.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Belrelio.Drawing
{
	public class XamlImageRenderer : IImageRenderer
	{
		public void RenderImageSync(Action<IDrawingContext> draw, Stream stream, BitmapFormat format, double dpi, int width, int height, bool isTransparent)
		{
			Grid r = new Grid();
			

			// Converts pixels to 96-per-inch units: a width of 300 pixels at 192 dpi gives 150.
			var w = width / (float)dpi * 96;
			var h = height / (float)dpi * 96;
			if (!isTransparent)
			{
				

				// An opaque image gets a white rectangle behind the canvas; without it, unpainted
				// pixels stay transparent in the Pbgra32 bitmap.
				var rect = new Rectangle();
				rect.Fill=new SolidColorBrush(System.Windows.Media.Colors.White);
				rect.Width = w;
				rect.Height = h;
				rect.VerticalAlignment = VerticalAlignment.Top;
				rect.HorizontalAlignment = HorizontalAlignment.Left;
				r.Children.Add(rect);
			}
			var canvas = new Canvas();
			canvas.VerticalAlignment = VerticalAlignment.Top;
			canvas.HorizontalAlignment = HorizontalAlignment.Left;
			r.Children.Add(canvas);

			var context = new XamlDrawingContext();
			context.SetCanvas(canvas);
			draw(context);
			r.UpdateLayout();
			// Measure and Arrange give the grid its final size, which RenderTargetBitmap needs
			// before it can draw the tree.
			r.Measure(new Size(w, h));
			r.Arrange(new Rect(0, 0, w, h));

			// Pixel size plus dpi makes the w×h layout fill the bitmap exactly.
			var bmp = new RenderTargetBitmap(width, height, dpi, dpi, PixelFormats.Pbgra32);
			bmp.Render(r);
			
			Encode(stream, bmp, format);
		}

		public Task RenderImage(Action<IDrawingContext> draw, Stream stream, BitmapFormat format, double dpi, int width, int height, bool isTransparent)
		{
			RenderImageSync(draw, stream, format, dpi, width, height, isTransparent);
			// Task.FromResult yields a task that has already completed.
			return Task.FromResult(1);
		}
		private static void Encode(Stream stream, RenderTargetBitmap renderTargetBitmap, BitmapFormat format)
		{
			// Wmp is rejected here, before an encoder is looked up.
			if (format != BitmapFormat.Wmp)
			{
				var bitmapEncoder = GetBitmapEncoder(format);
				bitmapEncoder.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
				bitmapEncoder.Save(stream);
			}
			else throw new NotImplementedException();
		}
		/// <summary>
		/// Only Jpeg, Png and Bmp are mapped to an encoder; every other value reaches the default
		/// branch.
		/// </summary>
		private static BitmapEncoder GetBitmapEncoder(BitmapFormat format)
		{
			switch (format)
			{
				case BitmapFormat.Jpeg:
					return new JpegBitmapEncoder();
				case BitmapFormat.Png:
					{
						var enc=new PngBitmapEncoder();
						// Interlaced PNG output uses Adam7 ordering, which makes the file somewhat
						// larger.
						enc.Interlace = PngInterlaceOption.On;
						return enc;
								}
				case BitmapFormat.Bmp:
					return new BmpBitmapEncoder();
				default:
					throw new NotImplementedException();
			}
		}
	}
}
