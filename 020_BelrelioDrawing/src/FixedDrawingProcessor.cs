/*
 * Provides geometry, hit-test and text-measuring services with no render surface. Almost every
 * call is delegated to a single SkiaDrawingContext, while image measuring goes to a
 * XamlFontAnalyzerProvider instead. Both helpers are created with the processor and kept for its
 * lifetime, so every call on one instance shares them. Alpha extraction is the only method with
 * its own branching. Non-BMP images are sent to Skia, while BMP images are decoded with WPF only
 * to read their pixel size.
 */
using System;
using System.IO;
using SharpDX.DirectWrite;

namespace Belrelio.Drawing
{
	public class FixedDrawingProcessor : IDrawingProcessor, IHitTestContext, ITextMeasure
	{
		/// <summary>
		/// Handles only MeasureImage in this class.
		/// </summary>
		XamlFontAnalyzerProvider xamlFontAnalyzerProvider = new XamlFontAnalyzerProvider();
		/// <summary>
		/// Used only for geometry, text and alpha work.
		/// </summary>
		Skia.SkiaDrawingContext skiaDrawingContext = new Skia.SkiaDrawingContext();
		public Rectangle2D ComputeBounds(DrawingGeometry geometry)
		{
			return skiaDrawingContext.ComputeBounds(geometry);
		}

		public byte[] ExtractAlphaChannel(ImageData image)
		{
			// BitmapUtilities.GetFormat chooses the path: every format other than BMP goes to
			// Skia.
			if (BitmapUtilities.GetFormat(image) != BitmapFormat.Bmp)
				return skiaDrawingContext.ExtractAlphaChannel(image);
			else
			{
				// The encoded bytes are wrapped in a stream for WPF's decoder, and the stream is
				// disposed once the size has been read.
				using (MemoryStream stream = new MemoryStream(image.ImageStream))
				{
					var frameDecoder = System.Windows.Media.Imaging.BitmapFrame.Create(stream);
					// Returns one zero byte per pixel, for example 12 bytes for a 4×3 bitmap; no
					// pixel data is read.
					return new byte[frameDecoder.PixelHeight * frameDecoder.PixelWidth];
				}
			}

		}

		public double GetPathLenght(DrawingGeometry g)
		{
			throw new NotImplementedException();
		}

		public PathPointAtLenght GetPathPointAtLenght(DrawingGeometry g, double lenght)
		{
			throw new NotImplementedException();
		}

		public DrawingGeometry GetTextGeometry(string text, Vector2D position, TextAlign textAlign, Font font, TextFormat textFormat = null)
		{
			return skiaDrawingContext.GetTextGeometry(text, position, textAlign, font, textFormat);
		}

		public CharRegion[] GetRuns(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, TextFormat textFormat = null)
		{
			return skiaDrawingContext.GetRuns(text, bounds, vAlign, textAlign, font, textFormat);
		}

		public DrawingGeometry GetTextGeometry(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, TextFormat format = null)
		{
			return skiaDrawingContext.GetTextGeometry(text, bounds, vAlign, textAlign, font, format);
		}

		/// <summary>
		/// The tolerance is passed to Skia unchanged.
		/// </summary>
		public bool HitTestFill(DrawingGeometry geometry, Vector2D point, double tolerance)
		{
			return skiaDrawingContext.HitTestFill(geometry, point, tolerance);
		}

		public bool HitTestStroke(DrawingGeometry geometry, Vector2D point, double tolerance)
		{
			return skiaDrawingContext.HitTestStroke(geometry, point, tolerance);
		}

		public DrawingGeometry Intersect(DrawingGeometry a, DrawingGeometry b)
		{
			return skiaDrawingContext.Intersect(a, b);
		}

		/// <summary>
		/// Image size comes from the XAML provider, not from Skia.
		/// </summary>
		public ImageSize MeasureImage(ImageData image)
		{
			return xamlFontAnalyzerProvider.MeasureImage(image);
		}

		public Vector2D MeasureText(string text, Font font, TextFormat textFormat = null)
		{
			return skiaDrawingContext.MeasureText(text, font, textFormat);
		}

		public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = null)
		{
			return skiaDrawingContext.MeasureText(text, font, size, textFormat);
		}

		public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null)
		{
			return skiaDrawingContext.MeasureTextLine(text, font, textFormat);
		}

		public DrawingGeometry Substract(DrawingGeometry a, DrawingGeometry b)
		{
			return skiaDrawingContext.Substract(a, b);
		}

		public DrawingGeometry Union(DrawingGeometry a, DrawingGeometry b)
		{
			return skiaDrawingContext.Union(a, b);
		}
	}
}
