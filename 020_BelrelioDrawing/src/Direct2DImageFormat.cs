/*
 * Enumerates seven image file formats as named values, with Png first at value zero.
 */
using SharpDX.Direct2D1;
using SharpDX.WIC;
using Bitmap = SharpDX.Direct2D1.Bitmap;
using PixelFormat = SharpDX.WIC.PixelFormat;

namespace Belrelio.Drawing
{
	public enum Direct2DImageFormat
	{
		Png,
		Gif,
		Ico,
		Jpeg,
		Wmp,
		Tiff,
		Bmp
	}
}
