using System;
using Android.Graphics;
using Belrelio.Diagrams;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Xunit;
using Color = Belrelio.Color;

namespace Belrelio.Drawing.Android.Tests
{
	public class AndroidDrawingContextTests
	{
		static readonly FillPattern Green = new SolidFill(Color.FromArgb(255, 0, 160, 0));

		static void AssertColor(uint expected, int actual, int tolerance = 8)
		{
			for (int shift = 0; shift < 32; shift += 8)
			{
				int e = (int)(expected >> shift) & 0xFF, a = (actual >> shift) & 0xFF;
				Assert.True(Math.Abs(e - a) <= tolerance, $"expected {expected:X8}, got {actual:X8}");
			}
		}

		/// <summary>Draws with a fresh context onto a white bitmap of the given size.</summary>
		static Bitmap Draw(int width, int height, Action<AndroidDrawingContext> draw)
		{
			Bitmap bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
			using (Canvas canvas = new Canvas(bitmap))
			using (AndroidDrawingContext context = new AndroidDrawingContext(width, height))
			{
				canvas.DrawColor(global::Android.Graphics.Color.White);
				context.BeginElement();
				draw(context);
				context.EndElement();
				using (MPicture picture = context.EndPicture())
					canvas.DrawPicture(picture);
			}
			return bitmap;
		}

		/// <summary>
		/// The context records a page into a picture that lands on a bitmap canvas: each shape's colour is where the
		/// page puts it, the ellipse carries its text and the connection runs between the two shapes.
		/// </summary>
		[Fact]
		public void PageIsDrawnIntoTheCanvasWithTheShapesInPlace()
		{
			var document = new Document { DocumentType = new FlowChartDocumentType(), Theme = ThemeBuilder.BuildDefaultTheme() };
			var page = new Page { Name = "Page 1", PaperSize = PaperSize.A4 };
			document.Pages.Add(page);
			RectangleBlock rectangle;
			EllipseBlock ellipse;
			page.Elements.Add(rectangle = new RectangleBlock { Location = new Vector2D(20, 20), Size = new Vector2D(80, 60), Fill = FillPattern.Red, Stroke = FillPattern.Black });
			page.Elements.Add(ellipse = new EllipseBlock { Location = new Vector2D(200, 10), Size = new Vector2D(100, 80), Fill = FillPattern.Blue, Stroke = FillPattern.Black, Text = "HHHH", FontSize = 20, TextFill = FillPattern.White });
			var connection = new Connection { Stroke = Green, StrokeWidth = 4 };
			page.Elements.Add(connection);
			rectangle.RightPort.Connect(connection.StartPort);
			ellipse.LeftPort.Connect(connection.EndPort);
			page.LayoutManager.Update();

			Bitmap bitmap = Draw(320, 100, context => DiagramProjector.Instance.Draw(page, context));

			AssertColor(0xFFFFFFFF, bitmap.GetPixel(10, 95));
			AssertColor(0xFFFF0000, bitmap.GetPixel(60, 50));
			AssertColor(0xFF0000FF, bitmap.GetPixel(215, 50));
			AssertColor(0xFFFFFFFF, bitmap.GetPixel(203, 13));
			AssertColor(0xFF00A000, bitmap.GetPixel(150, 50));
			// The white text is drawn over the blue in the middle of the ellipse.
			int white = 0;
			for (int x = 220; x < 280; x++)
				for (int y = 35; y < 65; y++)
					if (((uint)bitmap.GetPixel(x, y) & 0xFFFFFF) == 0xFFFFFF)
						white++;
			Assert.True(white > 30, $"{white} white pixels in the ellipse");
		}

		/// <summary>Closing an opacity layer brings back the opacity from before it, so later shapes are opaque again.</summary>
		[Fact]
		public void OpacityLayerEndsWithItsPop()
		{
			Bitmap bitmap = Draw(40, 20, context =>
			{
				context.StartOpacityLayer(0.5, null);
				context.DrawRectangle(new Vector2D(0, 0), new Vector2D(20, 20), 0, FillPattern.Black, null);
				context.EndOpacityLayer();
				context.DrawRectangle(new Vector2D(20, 0), new Vector2D(20, 20), 0, FillPattern.Red, null);
			});
			AssertColor(0xFF808080, bitmap.GetPixel(10, 10));
			AssertColor(0xFFFF0000, bitmap.GetPixel(30, 10));
		}

		/// <summary>A multi-step gradient runs across its own shape, also when the shape does not start at the origin.</summary>
		[Fact]
		public void MultiStepGradientSpansAShapeAwayFromTheOrigin()
		{
			var fill = new MultiStepLinearFill { StartPoint = new Vector2D(0, 0), EndPoint = new Vector2D(1, 0) };
			fill.Stops.Add(new GradientFillStop(Color.FromArgb(255, 255, 0, 0), 0));
			fill.Stops.Add(new GradientFillStop(Color.FromArgb(255, 0, 0, 255), 1));
			Bitmap bitmap = Draw(200, 20, context => context.DrawRectangle(new Vector2D(100, 0), new Vector2D(100, 20), 0, fill, null));
			AssertColor(0xFFFF0000, bitmap.GetPixel(101, 10), 16);
			AssertColor(0xFF0000FF, bitmap.GetPixel(198, 10), 16);
		}

		/// <summary>A polyline stays open: nothing is drawn or hit on the line from its last point back to its first.</summary>
		[Fact]
		public void PolylineIsNotClosed()
		{
			var points = new[] { new Vector2D(10, 10), new Vector2D(90, 10), new Vector2D(90, 40) };
			Bitmap bitmap = Draw(100, 50, context => context.DrawPolyline(points, new Pen(FillPattern.Black, 3)));
			AssertColor(0xFF000000, bitmap.GetPixel(50, 10));
			AssertColor(0xFFFFFFFF, bitmap.GetPixel(50, 25));
			var context = new AndroidDrawingContext(100, 50);
			context.BeginElement();
			context.DrawPolyline(points, new Pen(FillPattern.Black, 3));
			var hits = context.EndElement();
			Assert.True(hits[1].HitTest(new Rectangle2D(49, 9, 2, 2)));
			Assert.False(hits[1].HitTest(new Rectangle2D(49, 24, 2, 2)));
		}

		/// <summary>An image that cannot be decoded is left undrawn, with no hit area, and the context still disposes.</summary>
		[Fact]
		public void UndecodableImageIsSkipped()
		{
			var context = new AndroidDrawingContext(20, 20);
			context.BeginElement();
			context.DrawImage(new ImageData(new byte[] { 1, 2, 3 }), new Vector2D(0, 0), new Vector2D(10, 10));
			Assert.Single(context.EndElement());
			context.Dispose();
		}

		/// <summary>The element's hit box, first in the list, is where the transformed shape lies, grown by 1 on each side.</summary>
		[Fact]
		public void HitBoxFollowsTheTransform()
		{
			var context = new AndroidDrawingContext(200, 100);
			context.BeginElement();
			context.StartTransform(AffineTransform.CreateTranslateTransform(new Vector2D(100, 50)));
			context.DrawRectangle(new Vector2D(0, 0), new Vector2D(10, 20), 0, FillPattern.Red, null);
			context.EndTransform();
			var hits = context.EndElement();
			Assert.Equal(new Rectangle2D(99, 49, 12, 22), ((HitBoundingBox)hits[0]).BoundingBox);
			Assert.True(hits[1].HitTest(new Rectangle2D(105, 60, 1, 1)));
			Assert.False(hits[1].HitTest(new Rectangle2D(5, 10, 1, 1)));
		}

		/// <summary>The caching context keeps an undecodable image's empty entry with its picture, and clearing the cache disposes of that picture.</summary>
		[Fact]
		public void CachedPictureWithUndecodableImageIsCleared()
		{
			var element = new RectangleBlock { Location = new Vector2D(0, 0), Size = new Vector2D(20, 20) };
			using (Canvas canvas = new Canvas(Bitmap.CreateBitmap(20, 20, Bitmap.Config.Argb8888)))
			using (DrawingContext context = new DrawingContext { Canvas = canvas })
			{
				context.StartElement(element);
				context.DrawImage(new ImageData(new byte[] { 1, 2, 3 }), new Vector2D(0, 0), new Vector2D(10, 10));
				context.EndElement(element);
				context.Clear();
			}
		}
	}
}
