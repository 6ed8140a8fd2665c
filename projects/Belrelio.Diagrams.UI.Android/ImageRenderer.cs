using System;
using System.IO;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
	public partial class ImageRenderer
	{
		/// <summary>
		/// RenderImage already draws and encodes at once, so the synchronous call is the same.
		/// </summary>
		public void RenderImageSync(Action<IDrawingContext> draw, Stream stream, BitmapFormat format, double dpi, int width, int height, bool isTransparent)
		{
			RenderImage(draw, stream, format, dpi, width, height, isTransparent);
		}
	}
}
