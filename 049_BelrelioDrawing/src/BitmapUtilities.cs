/*
 * Detects an image's encoding from its leading bytes and produces rotated, flipped or cropped
 * copies as encoded byte arrays. Each transform follows the same steps: it measures the image,
 * picks an output format with BMP swapped for PNG, builds a transform or offset, and has the
 * renderer draw the original into a memory stream at the source DPI.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Drawing;

public static class BitmapUtilities
{
	/// <summary>
	/// Signatures are checked in list order, and the first one whose every byte matches wins.
	/// </summary>
	private static readonly List<(byte[] pattern, BitmapFormat bitmapFormat)> imageFormats = new()
	{
		([0x42, 0x4D], BitmapFormat.Bmp),
		([0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A], BitmapFormat.Png),
		([0xff, 0xd8], BitmapFormat.Jpeg)
	};

	public static BitmapFormat GetFormat(ImageData image)
	{
		foreach ((byte[] pattern, BitmapFormat bitmapFormat) in imageFormats)
		{
			if(SameHeader( pattern, image))
			{
				return bitmapFormat;
			}
		}

		// An unrecognised header falls back to Bmp, so the transform methods write it out as Png.
		return BitmapFormat.Bmp;
	}

	private static bool SameHeader(byte[] pattern, ImageData image )
	{
		// A stream shorter than the signature cannot match, and this check keeps the loop from
		// indexing past its end.
		if (image.ImageStream.Length < pattern.Length) return false;

		for (int i = 0; i < pattern.Length; i++)
		{
			if (image.ImageStream[i] != pattern[i]) return false;
		}

		return true;
	}

	public static async Task<byte[]> RotateImage( ImageData originalImage, int angle, IDrawingProcessor processor, IImageRenderer renderer )
	{
		ImageSize imageSize = processor.MeasureImage( originalImage );
		BitmapFormat format = GetFormat( originalImage );

		// BMP input is always re-encoded as PNG.
		if(format == BitmapFormat.Bmp)
		{
			format = BitmapFormat.Png;
		}

		MemoryStream stream = new();

		int width = imageSize.PixelWidth;
		int height = imageSize.PixelHeight;

		// Rotates about the centre, with integer division. A 5×3 image turns about (2,1).
		AffineTransform transform = AffineTransform.CreateRotateTransform( new( width / 2, height / 2 ),
																			GeometryUtilities.ConvertToRadians( angle ) );
		
		// For angles such as 90 or 270, the canvas swaps width and height, and a shift moves the
		// turned image into it. A 200×100 image at 90 gets a shift of (-50,50) and a 100×200
		// canvas.
		if(angle % 180 != 0)
		{
			transform *= AffineTransform.CreateTranslateTransform( new Vector2D( height - width, width - height ) / 2 );
			height = imageSize.PixelWidth;
			width = imageSize.PixelHeight;
		}

		await renderer.RenderImage( context => {
												context.StartTransform( transform );
												context.DrawImage( originalImage, new(0, 0), imageSize.Size );
												context.EndTransform();
											}, 
									stream, 
									format, 
									imageSize.Dpi, 
									width,
									height,
									true);

		// ToArray returns every byte written, whatever the stream position.
		return stream.ToArray();
	}

	public static async Task<byte[]> FlipImage( ImageData originalImage, bool flipX, bool flipY, IDrawingProcessor processor, IImageRenderer renderer )
	{
		ImageSize imageSize = processor.MeasureImage( originalImage );
		BitmapFormat format = GetFormat( originalImage );

		if (format == BitmapFormat.Bmp)
		{
			format = BitmapFormat.Png;
		}

		MemoryStream stream = new();

		int width = imageSize.PixelWidth;
		int height = imageSize.PixelHeight;

		// Moves the centre to the origin, negates the chosen axes, then moves it back, so the
		// canvas size is unchanged.
		AffineTransform transform = AffineTransform.CreateTranslateTransform( -new Vector2D( width / 2, height / 2 ) )
											        * AffineTransform.CreateScaleTransform( new( flipX ? -1 : 1, flipY ? -1 : 1 ) )
											        * AffineTransform.CreateTranslateTransform( new Vector2D( width / 2, height / 2 ) );
		await renderer.RenderImage( context => {
												context.StartTransform( transform );
												context.DrawImage( originalImage, new( 0, 0 ), imageSize.Size );
												context.EndTransform();
											}, 
									stream, 
									format, 
									imageSize.Dpi, 
									width,
									height,
									true );

		return stream.ToArray();
	}

	public static async Task<byte[]> CropImage( ImageData originalImage, Rectangle2D cropRectangle, IDrawingProcessor processor, IImageRenderer renderer )
	{
		ImageSize imageSize = processor.MeasureImage( originalImage );
		BitmapFormat format = GetFormat( originalImage );

		if (format == BitmapFormat.Bmp)
		{
			format = BitmapFormat.Png;
		}

		// The crop rectangle is read as fractions of the pixel size. A width of 0.5 on 300 pixels
		// gives 150, and Max keeps at least one pixel.
		int width = System.Math.Max(1, (int)System.Math.Round( imageSize.PixelWidth * cropRectangle.Width ));
		int height = System.Math.Max( 1, (int)System.Math.Round( imageSize.PixelHeight * cropRectangle.Height ) );

		int x = (int)System.Math.Round( imageSize.PixelWidth * cropRectangle.X );
		int y = (int)System.Math.Round( imageSize.PixelHeight * cropRectangle.Y );

		// Shifts the image so that the crop corner lands at the origin, scaled by Dpi/96. With
		// x=10 at 192 DPI, the offset is -20.
		Vector2D offset = -new Vector2D( x, y ) * (imageSize.Dpi / 96d);

		MemoryStream stream = new();

		await renderer.RenderImage( context => {
			context.DrawImage( originalImage, offset, imageSize.Size );
		},
									stream,
									format,
									imageSize.Dpi,
									width,
									height,
									true );

		return stream.ToArray();
	}
}
