using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SharpDX.Direct2D1;
using SharpDX.DXGI;
using WicBitmap = SharpDX.WIC.Bitmap;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Element whose content is drawn with Direct2D: each render pass hands a render target over a
	/// bitmap of the element's size to Render, then shows that bitmap.
	/// </summary>
	public abstract class D2dControl : FrameworkElement
	{
		private WriteableBitmap bitmap;

		public abstract void Render(RenderTarget target);

		protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);
			// Sizes are truncated to whole pixels, so 100.7 becomes 100. An element with no width
			// or height draws nothing.
			int width = (int)ActualWidth;
			int height = (int)ActualHeight;
			if (width <= 0 || height <= 0)
				return;
			// The bitmap is kept while the size is unchanged and replaced on a resize.
			if (bitmap == null || bitmap.PixelWidth != width || bitmap.PixelHeight != height)
				bitmap = new WriteableBitmap(width, height, 96, 96, PixelFormats.Pbgra32, null);

			var factories = Direct2DFactoryManager.Current;
			// Both sides use 96 DPI and premultiplied BGRA. One unit is then one pixel, and the
			// copy below needs no conversion.
			var properties = new RenderTargetProperties(RenderTargetType.Default,
				new SharpDX.Direct2D1.PixelFormat(Format.B8G8R8A8_UNorm, SharpDX.Direct2D1.AlphaMode.Premultiplied), 96, 96,
				RenderTargetUsage.None, FeatureLevel.Level_DEFAULT);
			using (var wicBitmap = new WicBitmap(factories.WicFactory, width, height, SharpDX.WIC.PixelFormat.Format32bppPBGRA, SharpDX.WIC.BitmapCreateCacheOption.CacheOnLoad))
			{
				using (var target = new WicRenderTarget(factories.D2DFactory, wicBitmap, properties))
				{
					target.BeginDraw();
					Render(target);
					target.EndDraw();
				}
				// The target is disposed before this point, so drawing has ended before the pixels
				// are copied. Lock brackets the write to the back buffer.
				bitmap.Lock();
				wicBitmap.CopyPixels(bitmap.BackBufferStride, bitmap.BackBuffer, bitmap.BackBufferStride * height);
				bitmap.AddDirtyRect(new Int32Rect(0, 0, width, height));
				bitmap.Unlock();
			}
			drawingContext.DrawImage(bitmap, new Rect(0, 0, width, height));
		}
	}
}
