/*
 * Renders visual trees through SkiaImageRenderer into PNG or raw bytes and checks the output pixel
 * by pixel. It also calls SkiaDrawingContext directly to test text measurement, geometry
 * operations and transform nesting. Render decodes the PNG back into an SKBitmap, and AssertColor
 * compares pixels with a per-channel tolerance. The sampled coordinates lie inside, between or
 * just outside the shapes each test places.
 */
using System;
using System.IO;
using System.Text;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Skia;
using SkiaSharp;
using Xunit;

namespace Belrelio.Drawing.Skia.Tests
{
	public class SkiaRenderingTests
	{
		// DejaVu Sans is a system font here (fonts-dejavu-core); Skia finds it through fontconfig.
		static readonly Font TextFont = new Font("DejaVu Sans", 24, false, false);

		/// <summary>
		/// Blocks on the renderer's task, then decodes the whole stream. ToArray copies every
		/// written byte whatever the stream position, so no rewind is needed. The caller disposes
		/// the returned bitmap.
		/// </summary>
		static SKBitmap Render(Visual drawing, int width, int height, bool isTransparent = false)
		{
			MemoryStream stream = new MemoryStream();
			new SkiaImageRenderer().RenderImage(context => drawing.Draw(context), stream, BitmapFormat.Png, 96, width, height, isTransparent).Wait();
			return SKBitmap.Decode(stream.ToArray());
		}

		static void AssertColor(SKColor expected, SKColor actual, int tolerance = 2)
		{
			// Passes only when red, green, blue and alpha are each within tolerance. A failure
			// message shows both colors.
			Assert.True(Math.Abs(expected.Red - actual.Red) <= tolerance && Math.Abs(expected.Green - actual.Green) <= tolerance
				&& Math.Abs(expected.Blue - actual.Blue) <= tolerance && Math.Abs(expected.Alpha - actual.Alpha) <= tolerance,
				$"expected {expected}, got {actual}");
		}

		[Fact]
		public void DrawingRendersToPngWithShapesInPlace()
		{
			// A page's visual tree: a red rectangle, a blue ellipse, a green rectangle moved by a
			// transform and a black square at half opacity.
			Visual drawing = new GroupVisual(new Visual[]
			{
				new RectangleVisual(new Vector2D(20, 20), new Vector2D(60, 40), 0, FillPattern.Red, null),
				new EllipseVisual(new Vector2D(100, 20), new Vector2D(40, 40), FillPattern.Blue, null),
				new TransformVisual(new Visual[] { new RectangleVisual(new Vector2D(20, 0), new Vector2D(20, 20), 0, new SolidFill(Color.FromArgb(255, 0, 255, 0)), null) },
					AffineTransform.CreateTranslateTransform(new Vector2D(0, 80))),
				new OpacityLayerVisual(new Visual[] { new RectangleVisual(new Vector2D(100, 80), new Vector2D(20, 20), 0, FillPattern.Black, null) }, 0.5, null, null),
			});

			// The red rectangle spans x 20 to 80 and y 20 to 60, so (85, 40) falls in the gap
			// before the ellipse. The ellipse's box spans x 100 to 140, with its centre at (120,
			// 40).
			using (SKBitmap bitmap = Render(drawing, 160, 120))
			{
				Assert.Equal(160, bitmap.Width);
				AssertColor(SKColors.Red, bitmap.GetPixel(50, 40));
				AssertColor(SKColors.White, bitmap.GetPixel(10, 10));
				AssertColor(SKColors.White, bitmap.GetPixel(85, 40));
				AssertColor(SKColors.Blue, bitmap.GetPixel(120, 40));
				// The ellipse's bounding-box corner lies outside the ellipse.
				AssertColor(SKColors.White, bitmap.GetPixel(102, 22));
				// The green rectangle at (20, 0) is moved down by 80, so it covers x 20 to 40 and
				// y 80 to 100. The point (30, 70) lies just above it.
				AssertColor(new SKColor(0, 255, 0), bitmap.GetPixel(30, 90));
				AssertColor(SKColors.White, bitmap.GetPixel(30, 10 + 60));
				// Black at opacity 0.5 over white gives about 255 × 0.5 ≈ 128 in each channel,
				// hence the tolerance of 3.
				AssertColor(new SKColor(128, 128, 128), bitmap.GetPixel(110, 90), 3);
			}
		}

		[Fact]
		public void TransparentImageLeavesUntouchedPixelsClear()
		{
			Visual drawing = new RectangleVisual(new Vector2D(10, 10), new Vector2D(20, 20), 0, FillPattern.Red, new Pen(FillPattern.Black, 2));
			// With transparency on, undrawn pixels keep alpha 0. The pen of width 2 runs along the
			// left edge at x = 10, and the check there allows 40 per channel.
			using (SKBitmap bitmap = Render(drawing, 40, 40, true))
			{
				Assert.Equal(0, bitmap.GetPixel(2, 2).Alpha);
				AssertColor(SKColors.Red, bitmap.GetPixel(20, 20));
				AssertColor(SKColors.Black, bitmap.GetPixel(10, 20), 40);
			}
		}

		[Fact]
		public void TextIsMeasuredAndDrawnInsideItsBox()
		{
			SkiaDrawingContext measure = new SkiaDrawingContext(StringMeasureMode.SkiaText);
			Vector2D size = measure.MeasureText("Hello", TextFont);
			Vector2D line = measure.MeasureTextLine("Hello", TextFont);
			Assert.InRange(size.X, 40, 100);
			Assert.InRange(size.Y, 20, 40);
			Assert.InRange(line.Y, 20, 40);
			// The CR starts a second line, so the height of two lines must come close to twice the
			// height of one.
			Assert.True(measure.MeasureText("Hello\rHello", TextFont).Y > size.Y * 1.8);

			// The text box sits at (10, 10) with the measured size. Every dark pixel must
			// therefore lie within it, allowing 2 pixels on each side (8 to 12 + size).
			Visual drawing = new TextVisual("Hello", new Vector2D(10, 10), TextAlign.Left, TextFont, FillPattern.Black, new Rectangle2D(new Vector2D(10, 10), size), null);
			using (SKBitmap bitmap = Render(drawing, 140, 60))
			{
				int inside = 0, outside = 0;
				for (int y = 0; y < bitmap.Height; y++)
				{
					for (int x = 0; x < bitmap.Width; x++)
					{
						if (bitmap.GetPixel(x, y).Red < 128)
						{
							bool inBox = x >= 8 && x <= 12 + size.X && y >= 8 && y <= 12 + size.Y;
							if (inBox) inside++; else outside++;
						}
					}
				}
				// At least 50 dark pixels show the text was drawn, and none outside shows it
				// stayed in its measured box.
				Assert.True(inside > 50, $"{inside} dark pixels in the text box");
				Assert.Equal(0, outside);
			}
		}

		[Fact]
		public void RunEndingInABreakGivesNoBlankLine()
		{
			// "Hello\r" in bold, then "Hello": two lines, as the same text in one run.
			SkiaDrawingContext measure = new SkiaDrawingContext(StringMeasureMode.SkiaText);
			TextFormat format = new TextFormat();
			// The runs cover characters 0 to 5 ("Hello" plus the CR) and 6 to 10, eleven in all.
			// The bold run's trailing break must not add a third line.
			format.Runs.Add(new TextRun() { FontFamily = TextFont.FontFamily, FontSize = TextFont.FontSize, IsBold = true, StartIndex = 0, Lenght = 6 });
			format.Runs.Add(new TextRun() { FontFamily = TextFont.FontFamily, FontSize = TextFont.FontSize, StartIndex = 6, Lenght = 5 });
			double twoLines = measure.MeasureText("Hello\rHello", TextFont).Y;
			Assert.InRange(measure.MeasureText("Hello\rHello", TextFont, format).Y, twoLines - 1, twoLines + 1);
		}

		[Fact]
		public void ProcessorCombinesAndMeasuresGeometry()
		{
			IDrawingProcessor processor = new SkiaDrawingContext(StringMeasureMode.SkiaText);
			DrawingGeometry a = new DrawingRectangleGeometry(new Vector2D(0, 0), new Vector2D(20, 20));
			DrawingGeometry b = new DrawingRectangleGeometry(new Vector2D(10, 10), new Vector2D(20, 20));

			// The squares span 0 to 20 and 10 to 30 on each axis. Their union's bounds are
			// therefore 0 to 30, and their intersection is the 10-by-10 overlap.
			Rectangle2D union = processor.ComputeBounds(processor.Union(a, b));
			Assert.Equal(new Rectangle2D(0, 0, 30, 30), union);
			Rectangle2D intersection = processor.ComputeBounds(processor.Intersect(a, b));
			Assert.Equal(new Rectangle2D(10, 10, 10, 10), intersection);
			Assert.True(processor.HitTestFill(a, new Vector2D(5, 5), 1));
			Assert.False(processor.HitTestFill(a, new Vector2D(40, 40), 1));

			DrawingPathGeometry path = new DrawingPathGeometry(new Vector2D(0, 0), false, false);
			// A segment from (0, 0) to (30, 40) is 50 long, a 3-4-5 triangle scaled by 10. Its
			// point at length 25 is the midpoint (15, 20).
			path.AddLine(new Vector2D(30, 40));
			Assert.Equal(50, processor.GetPathLenght(path), 3);
			Assert.Equal(new Vector2D(15, 20), processor.GetPathPointAtLenght(path, 25).Position);
		}

		[Fact]
		public void RawFormatWritesHeaderAndBgraPixels()
		{
			MemoryStream stream = new MemoryStream();
			new SkiaImageRenderer().RenderImageSync(context => context.DrawRectangle(new Vector2D(0, 0), new Vector2D(2, 1), 0, FillPattern.Red, null),
				stream, BitmapFormat.Raw, 96, 2, 1, false);
			byte[] raw = stream.ToArray();
			// The raw layout is the ASCII tag "RAW", then width and height as 4-byte integers at
			// offsets 3 and 7. Pixels follow from offset 11 in blue, green, red, alpha order, so
			// opaque red is 0, 0, 255, 255.
			Assert.Equal("RAW", Encoding.ASCII.GetString(raw, 0, 3));
			Assert.Equal(2, BitConverter.ToInt32(raw, 3));
			Assert.Equal(1, BitConverter.ToInt32(raw, 7));
			Assert.Equal(new byte[] { 0, 0, 255, 255, 0, 0, 255, 255 }, raw[11..]);
		}

		[Fact]
		public void WebFontMapperPrefersRegisteredFaces()
		{
			WebFontMapper mapper = new WebFontMapper();
			SKTypeface bold = SKTypeface.FromFamilyName("DejaVu Sans", SKFontStyle.Bold);
			mapper.RegisterFontface(bold);
			// For a matching family at weight 700 the registered face comes back as the same
			// object. Weight 400 resolves to a different, non-bold typeface.
			Assert.Same(bold, mapper.TypefaceFromStyle(new Topten.RichTextKit.Style { FontFamily = "DejaVu Sans", FontWeight = 700 }, false));
			SKTypeface regular = mapper.TypefaceFromStyle(new Topten.RichTextKit.Style { FontFamily = "DejaVu Sans", FontWeight = 400 }, false);
			Assert.NotSame(bold, regular);
			Assert.False(regular.IsBold);
		}

		[Fact]
		public void UnbalancedTransformEndThrows()
		{
			SkiaDrawingContext context = new SkiaDrawingContext();
			using (SKBitmap bitmap = new SKBitmap(10, 10))
			using (SKCanvas canvas = new SKCanvas(bitmap))
			{
				context.StartDraw(canvas);
				context.StartTransform(AffineTransform.CreateTranslateTransform(new Vector2D(1, 1)));
				context.EndTransform();
				// The one StartTransform has been closed, so a second EndTransform has nothing to
				// end and throws InvalidOperationException.
				Assert.Throws<InvalidOperationException>(() => context.EndTransform());
			}
		}

		[Fact]
		public void AlphaOfUndecodableImageIsNull()
		{
			IDrawingProcessor processor = new SkiaDrawingContext();
			// Bytes that do not decode as an image give null rather than an exception.
			Assert.Null(processor.ExtractAlphaChannel(new ImageData(Encoding.ASCII.GetBytes("not an image"))));
		}
	}
}
