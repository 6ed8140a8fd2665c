// Stand-in for SkiaSharp.Views.WPF.SKElement (SkiaSharp.Views.WPF package, not served): an element that lets
// PaintSurface draw on a Skia surface over the pixels of a WriteableBitmap and shows that bitmap.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SkiaSharp.Views.Desktop;

namespace SkiaSharp.Views.WPF
{
	public class SKElement : FrameworkElement
	{
		private WriteableBitmap bitmap;

		public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);
			int width = (int)ActualWidth;
			int height = (int)ActualHeight;
			if (width <= 0 || height <= 0)
				return;
			if (bitmap == null || bitmap.PixelWidth != width || bitmap.PixelHeight != height)
				bitmap = new WriteableBitmap(width, height, 96, 96, PixelFormats.Pbgra32, null);

			var info = new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Premul);
			bitmap.Lock();
			using (var surface = SKSurface.Create(info, bitmap.BackBuffer, bitmap.BackBufferStride))
			{
				PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
			}
			bitmap.AddDirtyRect(new Int32Rect(0, 0, width, height));
			bitmap.Unlock();
			drawingContext.DrawImage(bitmap, new Rect(0, 0, width, height));
		}
	}
}
