using System;
using Android.Graphics;
using System.IO;
using System.Threading.Tasks;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// Represents image renderer class that implements IImageRenderer
	/// </summary>
	public partial class ImageRenderer : IImageRenderer
	{
		/// <summary>
		/// Renders image of the diagram
		/// </summary>
		/// <param name="draw">Draw callback</param>
		/// <param name="stream">Stream to render to</param>
		/// <param name="format">Image format</param>
		/// <param name="dpi">DPI</param>
		/// <param name="width">Width of the image</param>
		/// <param name="height">Height of the image</param>
		/// <param name="isTransparent">Transparent background or not</param>
		/// <returns>Task</returns>
		public Task RenderImage(Action<IDrawingContext> draw, Stream stream,  BitmapFormat format, double dpi, int width, int height, bool isTransparent)
		{
		     using (var bitmap = Bitmap.CreateBitmap(width, height , Android.Graphics.Bitmap.Config.Argb8888))
		     {
		         // The bitmap records the requested DPI in its density.
		         bitmap.Density = (int)dpi;
		         // Drawing coordinates are in 96-DPI units. At 192 DPI the canvas is scaled by 2,
		         // so width and height must already be in output pixels.
		         var k = (float)(dpi / 96.0);

		         using (var canvas = new Canvas(bitmap))
		         {
		             if (!isTransparent)
		             {
		                 // With no transparency the background is filled before scaling and
		                 // drawing. JPEG has no alpha channel in any case.
		                 canvas.DrawColor(Android.Graphics.Color.White);
		             }
		             canvas.Scale(k, k);
		             using (var context = new DrawingContext(canvas))
		             {
		                 // The drawing context is disposed before compression, so all drawing is
		                 // finished before the bitmap is encoded.
		                 draw(context);
		             }

		             Bitmap.CompressFormat bitmapFormat = Bitmap.CompressFormat.Png;

		             switch (format)
		             {
		                 case BitmapFormat.Png:
		                     bitmapFormat = Bitmap.CompressFormat.Png;
		                     break;
		                 case BitmapFormat.Jpeg:
		                     bitmapFormat = Bitmap.CompressFormat.Jpeg;
		                     break;
		                 // Any format other than JPEG is written as PNG.
		                 default:
		                     bitmapFormat = Bitmap.CompressFormat.Png;
		                     break;
		             }
		             // Quality is 100. PNG is lossless and ignores it, and JPEG uses it as the
		             // best quality.
		             bitmap.Compress(bitmapFormat, 100, stream);
		         }
		     }
            // The work runs synchronously, and an already completed task is returned.
            return Task.FromResult(0);
		}
	}
}
