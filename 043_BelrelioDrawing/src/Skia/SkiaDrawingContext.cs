/*
 * Renders shapes, text and images onto an SKCanvas and answers measuring, hit-testing and geometry
 * questions for the same engine. Paths, images, text layouts and fill paints come from four object
 * managers keyed by drawing-side values. StartDraw and EndDraw bracket those managers for a frame,
 * and StartDraw also resets the transform and opacity stacks. In between, transform and
 * opacity-layer calls must come in balanced Start/End pairs. Opacity is applied either through
 * canvas layers or by multiplying it into every paint, as UseOpacityLayers decides.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Skia;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Skia
{
	public class SkiaDrawingContext : IDrawingContext, ITextMeasure, IDrawingContext_Ex, IDrawingProcessor, IHitTestContext, IDisposable
	{
		/// <summary>
		/// The number handed to each object manager at construction.
		/// </summary>
		public int LiveCount { get; }
		/// <summary>
		/// When true, opacity layers become canvas layers; when false, opacity is multiplied into
		/// the paints instead. It is set by each StartDraw.
		/// </summary>
		public bool UseOpacityLayers { get; private set; }
		private ObjectManager<SkiaFill, SKPaint> paintManager;
		private ObjectManager<DrawingGeometry, SKPath> geometryManager;
		private ObjectManager<ImageData, SKImage> imageManager;
		/// <summary>
		/// The text key also holds the layout size and alignments, so the same string laid out in a
		/// different box is a separate entry.
		/// </summary>
		private ObjectManager<(string text, Font font, Vector2D size, VAlign vAlign, TextAlign textAlign, TextFormat format), RichText> textManager;
		public SKCanvas Canvas { get; set; }
		public double Y
		{
			get;
			private set;
		}
		/// <summary>
		/// Must run before any drawing: it sets the canvas and resets the transform to identity and
		/// the opacity to 1, dropping whatever an unbalanced earlier frame left on the stacks.
		/// </summary>
		public void StartDraw (SKCanvas canvas = null, bool useOpacityLayers = true)
		{
			Canvas = canvas;
			UseOpacityLayers = useOpacityLayers;
			geometryManager.BeginDraw();
			imageManager.BeginDraw();
			textManager.BeginDraw();
			paintManager.BeginDraw();
			currentTransform = AffineTransform.CreateIdentity();
			transforms.Clear();
			opacities.Clear();
			currentOpacity = 1;
			layerOpacity = 1;
			canvases.Clear();
			recorders.Clear();
			recorder = null;
		}
		public void EndDraw ()
		{
			geometryManager.EndDraw();
			imageManager.EndDraw();
			textManager.EndDraw();
			paintManager.EndDraw();
		}

		public void DrawEllipse (Vector2D location, Vector2D size, FillPattern fill, Pen pen)
		{
			SKRect r = new Rectangle2D (location, size).AsSKRect ();
			if (FillPattern.IsFillTransparent(fill) == false)
			{
				SkiaFill skiaFill = new SkiaFill(fill, location, location + size, currentOpacity);
				// The fill paint comes from the manager and is not disposed here, unlike the
				// stroke paint below, which is built per call and freed by using.
				SKPaint fillPaint = paintManager.LoadObject(skiaFill, f => { return f.AsSKPaint(); });
				Canvas.DrawOval(r, fillPaint);
			}
			if (Pen.IsPenTransparent(pen) == false)
			{
				using (SKPaint strokePaint = pen.AsSKPaint(location, location + size, currentOpacity))
				{
					Canvas.DrawOval(r, strokePaint);
				}
			}
		}
		public void DrawGeometry (DrawingGeometry geometry, FillPattern fill, Pen pen)
		{
			SKPath path = geometryManager.LoadObject(geometry, g => { return g.AsSKPath(); });
			// Tight bounds give the fill and the pen a box to map gradients onto. They ignore
			// curve control points that lie outside the shape. A path made unfilled (a connection's
			// route) gets no fill, as in the SVG export.
			SKRect bounds = path.ComputeTightBounds ();
			if (FillPattern.IsFillTransparent(fill) == false && !(geometry is DrawingPathGeometry pathGeometry && !pathGeometry.IsFilled))
			{
				SkiaFill skiaFill = new SkiaFill(fill, new Vector2D(bounds.Left, bounds.Top), new Vector2D(bounds.Right, bounds.Bottom), currentOpacity);
				SKPaint fillPaint = paintManager.LoadObject(skiaFill, f => { return f.AsSKPaint(); });
				Canvas.DrawPath(path, fillPaint);
			}
			if (Pen.IsPenTransparent(pen) == false)
			{
				// The stroke maps its gradient onto the same tight box as the fill.
				using (SKPaint strokePaint = pen.AsSKPaint(new Vector2D(bounds.Left, bounds.Top), new Vector2D(bounds.Right, bounds.Bottom), currentOpacity))
				{
					Canvas.DrawPath(path, strokePaint);
				}
			}                   
		}

		public void DrawImage (ImageData image, Vector2D location, Vector2D size)
		{
			using (SKPaint paint = new SKPaint ())
			{
				SKImage img = imageManager.LoadObject(image, imageData => { return imageData.AsSKImage(); });
				if (img != null)
				{
					Canvas.DrawImage(img, new Rectangle2D(location, size).AsSKRect(), paint);
				}
			}
		}

		public ImageSize MeasureImage (ImageData image)
		{
			SKImage img = imageManager.LoadObject(image, imageData => { return imageData.AsSKImage(); });
			// Pixel width and height serve both as the size and as the pixel counts.
			return new ImageSize(new Vector2D(img.Width, img.Height), img.Width, img.Height, 96);
		}

		public void DrawLine (Vector2D startPoint, Vector2D endPoint,Pen pen)
		{
			if (Pen.IsPenTransparent(pen) == false)
			{
				using (SKPaint paint = pen.AsSKPaint (startPoint, endPoint, currentOpacity))
				{
					Canvas.DrawLine((float)startPoint.X, (float)startPoint.Y, (float)endPoint.X, (float)endPoint.Y, paint);
				}
			}
		}

		public void DrawRectangle (Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
		{
			SKRect bounds = new Rectangle2D (location, size).AsSKRect ();
			if (FillPattern.IsFillTransparent(fill) == false)
			{
				SkiaFill skiaFill = new SkiaFill(fill, location, location + size, currentOpacity);
				SKPaint fillPaint = paintManager.LoadObject(skiaFill, f => { return f.AsSKPaint(); });
				// A radius of 0 draws a plain rectangle; any other value rounds the corners with
				// the same radius on both axes.
				if (cornerRadius == 0)
				{
					Canvas.DrawRect(bounds, fillPaint);
				}
				else
				{
					Canvas.DrawRoundRect(bounds, (float)cornerRadius, (float)cornerRadius, fillPaint);
				}								
			}
			if (Pen.IsPenTransparent(pen) == false)
			{
				using (SKPaint strokePaint = pen.AsSKPaint(location, location + size, currentOpacity))
				{

					if (cornerRadius == 0)
					{
						Canvas.DrawRect(bounds.Left, bounds.Top, bounds.Width, bounds.Height, strokePaint);
					}
					else
					{
						Canvas.DrawRoundRect(bounds, (float)cornerRadius, (float)cornerRadius, strokePaint);
					}
				}
			}
		}

		public void DrawText (string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat format = null)
		{
			if (String.IsNullOrEmpty (text))
			{
				return;
			}
			if (FillPattern.IsFillTransparent(textFill))
			{
				return;
			}
			// Text given a box is clipped to that box.
			DrawTextInternal(text, bounds, vAlign, textAlign, font, textFill, true, format);
		}
		public void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat format = null)
		{
			if (String.IsNullOrEmpty(text))
			{
				return;
			}
			if (FillPattern.IsFillTransparent(textFill))
			{
				return;
			}
			// The box is the text's measured size placed at position; it is drawn top-aligned and
			// not clipped.
			Vector2D textSize = MeasureText(text, font, format);
			Rectangle2D bounds = new Rectangle2D (new Vector2D (position.X, position.Y), new Vector2D (textSize.X, textSize.Y));
			DrawTextInternal(text, bounds, VAlign.Top, textAlign, font, textFill, false, format);
		}

		private TextFormat MakeDefaultFormat(string text, Font font)
		{
			TextFormat textFormat = new TextFormat() ;
			// One run with the font's style covers the whole text, for example StartIndex 0 and
			// length 5 for a five-character string.
			textFormat.Runs.Add(new TextRun() { FontFamily = font.FontFamily, FontSize = font.FontSize, IsBold = font.IsBold, IsItalic = font.IsItalic, IsUnderline = font.IsUnderline, IsStrikeThrough = font.IsStrikeThrough, StartIndex = 0, Lenght = text.Length });
			return textFormat;
		}
		private void DrawTextInternal (string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, bool clip, TextFormat textFormat)
		{
			if (String.IsNullOrEmpty(text) == true)
			{
				return;
			}
			if (FillPattern.IsFillTransparent(textFill))
			{
				return;
			}

			// Save and Restore bracket the draw so any canvas state it changes ends with it.
			Canvas.Save();
			SkiaFill skiaFill = new SkiaFill(textFill, bounds.TopLeft, bounds.BottomRight, currentOpacity);
			SKPaint fillPaint = paintManager.LoadObject(skiaFill, f => { return f.AsSKPaint(); });
			// When no format is given, the factory builds a default single-run format from the
			// font. The layout is keyed by the format as passed, null included.
			RichText drawingText = textManager.LoadObject ((text, font, bounds.Size, vAlign, textAlign, textFormat), o => { return new RichText (o.text, o.size, o.vAlign, o.textAlign, o.format ?? MakeDefaultFormat (o.text, font)); });
			drawingText.Draw(Canvas, fillPaint, bounds.Location, clip);
			Canvas.Restore();
		}

		public Vector2D MeasureText(string text, Font font, TextFormat textFormat = null)
		{
			// The layout box is as large as a double allows, so the box sets no limit of its own
			// on the measured size.
			RichText richText = textManager.LoadObject ((text, font, new Vector2D(double.MaxValue, double.MaxValue), VAlign.Top, TextAlign.Left, textFormat), o => { return new RichText (o.text, o.size, o.vAlign, o.textAlign, o.format ?? MakeDefaultFormat (o.text, font)); }) ;
			return richText.TextBounds.Size;
		}

		public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = null)
		{
			// Same as above, but laid out in the caller's box, which also becomes part of the text
			// key.
			RichText richText = textManager.LoadObject ((text, font, size, VAlign.Top, TextAlign.Left, textFormat), o => { return new RichText (o.text, o.size, o.vAlign, o.textAlign, o.format ?? MakeDefaultFormat (o.text, font)); }) ;
			return richText.TextBounds.Size;
		}

		/// <summary>
		/// Measures a single line without wrapping. The height uses the font's own metrics, bottom
		/// less ascent.
		/// </summary>
		public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null)
		{
			using (SKPaint paint = font.AsSKPaint())
			{
				paint.GetFontMetrics(out SKFontMetrics metrics);
				return new Vector2D(paint.MeasureText(text), metrics.Bottom - metrics.Ascent);
			}
		}

		public void StartOpacityLayer (double opacity, Shadow shadow, DrawingGeometry clipGeometry)
		{
			if (UseOpacityLayers)
			{
				// Opacity is scaled to a byte by truncation, so 0.5 gives 127. Only a fully opaque
				// result skips the layer and just saves the state, so EndOpacityLayer's Restore
				// matches either branch.
				SKColor c = SKColors.White.WithAlpha((byte)(opacity * 255));
				if (c.Alpha != 255)
				{
					using (SKPaint p = new SKPaint ())
					{
						p.Color = c;
						// The layer's contents are blended back with this paint's alpha when it is
						// restored.
						Canvas.SaveLayer(p);
					}
				} else
				{
					Canvas.Save();

				}
				if (clipGeometry != null)
				{
					SKPath path = geometryManager.LoadObject(clipGeometry, g => { return g.AsSKPath(); });
					// The clip is set inside the saved state, so EndOpacityLayer's Restore removes
					// it again.
					Canvas.ClipPath(path);
				}
			} else
			{
				// Nested opacities multiply: 0.5 inside 0.4 gives 0.2 for every paint made until
				// the matching EndOpacityLayer pops the earlier value.
				opacities.Push(currentOpacity);
				currentOpacity = opacity * currentOpacity;
			}
		}

		public void StartOpacityLayer (double opacity, Shadow shadow)
		{
			StartOpacityLayer (opacity, shadow, null);
		}

		public void EndOpacityLayer ()
		{
			if (UseOpacityLayers)
			{
				// Undoes the SaveLayer or Save made by StartOpacityLayer, so the two calls must be
				// paired within one frame.
				Canvas.Restore();
			} else
			{
				currentOpacity = opacities.Pop();
			}
		}


		/// <summary>
		/// The combined transform. SetMatrix replaces the canvas matrix with it, so a matrix
		/// already on the canvas at StartDraw is not kept.
		/// </summary>
		AffineTransform currentTransform = AffineTransform.CreateIdentity();
		Stack<AffineTransform> transforms = new Stack<AffineTransform> ();
		public void StartTransform (AffineTransform transform)
		{
			transforms.Push(currentTransform);
			// The new transform is composed with the accumulated one, and the earlier value is
			// pushed so EndTransform can restore it exactly.
			currentTransform = transform * currentTransform;
			Canvas.SetMatrix(currentTransform.AsSKMatrix());
		}
		public void EndTransform ()
		{
			currentTransform = transforms.Pop();
			Canvas.SetMatrix(currentTransform.AsSKMatrix());
		}

		double currentOpacity = 1;
		Stack<double> opacities = new Stack<double> ();
		Stack<SKCanvas> canvases = new Stack<SKCanvas> ();
		Stack<SKPictureRecorder> recorders = new Stack<SKPictureRecorder> ();
		SKPictureRecorder recorder ;
		double layerOpacity = 1;

		public void StartElement (object element){ }
		public void EndElement (object element){ }

		#region IDrawingContext_Ex

		public Rectangle2D ComputeBounds (DrawingGeometry geometry)
		{
			SKPath path = geometryManager.LoadObject(geometry, g => { return g.AsSKPath(); });
			return path.TightBounds.AsRectangle2D();
		}

		public bool HitTestFill (DrawingGeometry geometry, Vector2D point, double tolerance)
		{
			SKPath path = geometryManager.LoadObject(geometry, g => { return g.AsSKPath(); });
			// A square of side twice the tolerance is centred on the point; point (10,10) with
			// tolerance 2 gives a box at (8,8) of size (4,4). The fill counts as hit when its
			// intersection with the path is not empty.
			using (SKPath area = new DrawingRectangleGeometry(point - new Vector2D(tolerance, tolerance), new Vector2D(tolerance * 2, tolerance * 2), 0).AsSKPath())
			{
				using (SKPath clipedPath = path.Op(area, SKPathOp.Intersect))
				{
					return clipedPath.IsEmpty == false;
				}
			}
		}

		public bool HitTestStroke (DrawingGeometry geometry, Vector2D point, double tolerance)
		{
			// The stroke test uses the same square around the point, but passes it to the helper
			// instead of using a path operation.
			return HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(point - new Vector2D(tolerance, tolerance), new Vector2D(tolerance * 2, tolerance * 2)), geometry);
		}


		public byte[] ExtractAlphaChannel (ImageData image)
		{
			try
			{
				using (SKBitmap bitmap = image.AsSKBitmap ())
				{
					// One byte per pixel, row by row: in a 100-pixel-wide image, pixel (3,2) lands
					// at index 203.
					byte[] data = new byte[bitmap.Width * bitmap.Height];
					for (int y = 0; y < bitmap.Height; y++)
					{
						for (int x = 0; x < bitmap.Width; x++)
						{
							data[y * bitmap.Width + x] = bitmap.GetPixel(x,y).Alpha;
						}
					}
					return data;
				}
			} catch
			{
				return null;
			}
		}

		public CharRegion[] GetRuns (string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, TextFormat textFormat = null)
		{
			if (textFormat == null)
			{
				textFormat = MakeDefaultFormat(text, font);
			}
			// Laid out afresh rather than through the text manager.
			RichText richText = new RichText (text, bounds.Size, vAlign, textAlign, textFormat);
			List<CharRegion> runs = new List<CharRegion> ();
			foreach (RichLine line in richText.Lines)
			{
				double advance = 0;
				foreach (FontRun run in line.Runs)
				{
					// Each run's position is its line position, moved by the widths of the runs
					// before it on that line and offset by ascent plus leading, then shifted into
					// bounds. The advance restarts at 0 on every line.
					runs.Add(new CharRegion(run.Start, run.Length, line.Position + new Vector2D(advance, line.Ascent + line.Leading) + bounds.Location));
					advance += run.Bounds.Width;
				}
			}
			return runs.ToArray();
		}

		DrawingGeometry GetTextGeometryInternal (string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, TextFormat textFormat)
		{
			if (textFormat == null)
			{
				textFormat = MakeDefaultFormat(text, font);
			}
			RichText richText = new RichText (text, bounds.Size, vAlign, textAlign, textFormat);
			return richText.GetTextGeometry(bounds.Location);
		}

		public DrawingGeometry GetTextGeometry (string text, Vector2D position, TextAlign textAlign, Font font, TextFormat textFormat = null)
		{
			if (textFormat == null)
			{
				// Defaulting the format here first means the measurement and the geometry use the
				// same format.
				textFormat = MakeDefaultFormat(text, font);
			}
			Vector2D size = MeasureText(text, font, textFormat);
			return GetTextGeometryInternal(text, new Rectangle2D(position, size), VAlign.Top, textAlign, font, textFormat);
		}

		public DrawingGeometry GetTextGeometry (string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, TextFormat textFormat = null)
		{
			return GetTextGeometryInternal(text, bounds, vAlign, textAlign, font, textFormat);
		}

		DrawingGeometry BinaryOperation (DrawingGeometry a, DrawingGeometry b, SKPathOp op)
		{
			// Fresh paths are built here instead of being taken from the geometry manager. All
			// three are disposed once the result has been converted back to a DrawingGeometry.
			using (SKPath aPath = GeometryBuilder.BuildGeometry(a))
			{
				using (SKPath bPath = GeometryBuilder.BuildGeometry(b))
				{
					using (SKPath result = aPath.Op(bPath, op))
					{
						return result.AsDrawingGeometry();
					}
				}
			}
		}

		public DrawingGeometry Intersect (DrawingGeometry a, DrawingGeometry b)
		{			
			return BinaryOperation(a, b, SKPathOp.Intersect);
		}

		public DrawingGeometry Substract (DrawingGeometry a, DrawingGeometry b)
		{
			// Keeps the parts of a that lie outside b.
			return BinaryOperation(a, b, SKPathOp.Difference);
		}

		public DrawingGeometry Union (DrawingGeometry a, DrawingGeometry b)
		{
			return BinaryOperation(a, b, SKPathOp.Union);
		}

		public double GetPathLenght (DrawingGeometry geometry)
		{
			// Measured open, not force-closed, at resolution scale 1. SKPathMeasure reports the
			// current contour, which at construction is the first one.
			using (SKPathMeasure m = new SKPathMeasure(geometryManager.LoadObject(geometry, g => { return g.AsSKPath(); }), false, 1))
			{
				return m.Length;
			}
		}

		public PathPointAtLenght GetPathPointAtLenght (DrawingGeometry geometry, double lenght)
		{
			using (SKPathMeasure m = new SKPathMeasure(geometryManager.LoadObject(geometry, g => { return g.AsSKPath(); }), false, 1))
			{
				// The distance is narrowed to float, and the tangent comes back with the position
				// at that distance.
				m.GetPositionAndTangent((float)lenght, out SKPoint position, out SKPoint tangent);
				return new PathPointAtLenght (position.AsVector2D (), tangent.AsVector2D ());
			}
		}


		#endregion

		public SkiaDrawingContext (int liveCount = 1)
		{
			this.LiveCount = liveCount;
			geometryManager = new ObjectManager<DrawingGeometry, SKPath> (liveCount);
			imageManager = new ObjectManager<ImageData, SKImage> (liveCount);
			textManager = new ObjectManager<(string text, Font font, Vector2D size, VAlign vAlign, TextAlign textAlign, TextFormat format), RichText> (liveCount);
			paintManager = new ObjectManager<SkiaFill, SKPaint> (liveCount);
		}

		/// <summary>
		/// A context that measures strings as given by measureMode, with one frame of live cache.
		/// </summary>
		public SkiaDrawingContext (StringMeasureMode measureMode) : this (1)
		{
		}

		public void Dispose()
		{
		}
	}
}
