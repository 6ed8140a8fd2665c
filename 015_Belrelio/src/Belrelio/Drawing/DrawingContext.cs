/*
 * Implements the drawing and text-measuring interfaces on an Android Canvas, in one of two modes
 * picked by the constructor. With the parameterless constructor, the draw calls between the first
 * StartElement of a pass (the root) and its matching EndElement are recorded into one MPicture.
 * Later passes skip those calls and only replay the picture onto Canvas. With the Canvas
 * constructor, draw calls go straight to that canvas. Transforms and opacity layers are paired
 * save/restore stacks on whichever canvas is current, and currentOpacity is folded into every
 * paint built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Belrelio;
using Android.Graphics;

namespace Belrelio.Drawing
{
	public class DrawingContext : IDrawingContext, ITextMeasure, IDisposable
	{
		/// <summary>
		/// Recording canvas of resultPicture; it is non-null only from CreatePicture until the
		/// root's EndElement, and DrawCanvas prefers it over Canvas.
		/// </summary>
		private Canvas pictureCanvas;
		private MPicture resultPicture;
		/// <summary>
		/// True only while the current pass must actually issue draw calls into the picture; every
		/// Draw method checks it in cached mode.
		/// </summary>
		private bool needDraw;
		private object rootElement;
		/// <summary>
		/// Non-root elements seen during a pass; removing any of them throws the whole recording
		/// away.
		/// </summary>
		private HashSet<object> elements = new HashSet<object>();

		public DrawingContext()
		{
			// Cached mode, but Canvas is still null here and must be assigned before the root's
			// EndElement replays the picture onto it.
			Cashed = true;
			needDraw = false;
		}

		public DrawingContext(Canvas canvas)
		{
			Canvas = canvas;
			// Not cached: StartElement does nothing, pictureCanvas stays null, and every draw call
			// lands directly on this canvas.
			Cashed = false;
			needDraw = false;
		}

		public bool Cashed { get; }

		public Canvas Canvas { get; set; }

		private Canvas DrawCanvas
		{
			get
			{
				if(pictureCanvas == null)
					return Canvas;

				return pictureCanvas;
			}
		}

		/// <summary>
		/// Only nested elements are in the set; the root is never added, so passing the root here
		/// leaves the recording intact.
		/// </summary>
		public void RemoveObject(object element)
		{
			if (elements.Contains(element))
				Clear();
		}
		/// <summary>
		/// After this, the next root StartElement finds no picture, creates a fresh one and records
		/// again.
		/// </summary>
		public void Clear()
		{
			elements.Clear();
			rootElement = null;
			needDraw = true;
			if (resultPicture != null)
			{
				resultPicture.Dispose();
				resultPicture = null;
				pictureCanvas = null;
			}
		}

		/// <summary>
		/// Replaces any previous picture; the size is truncated, so a 100.7 by 50.2 bounding box
		/// records on a 100 by 50 canvas.
		/// </summary>
		private void CreatePicture(int width, int height)
		{
			if (resultPicture != null)
				resultPicture.Dispose();
			
			resultPicture = new MPicture();

			pictureCanvas = resultPicture.BeginRecording(width, height);
		}

		public virtual void StartElement(object element)
		{
			// In the Canvas-constructor mode this method does nothing, so rootElement stays null.
			if (Cashed)
			{
				// The first element of a pass becomes the root; if a picture survives from an
				// earlier pass, this pass skips all draw calls and only replays at EndElement.
				if (rootElement == null)
				{
					// Если у нас нет корневого элемента
					rootElement = element;

					// Если у нас нет создан растр
					if (resultPicture == null)
					{
						// The recording canvas takes its size from the root's bounding box.
						var rect = (element as IDrawingElement).GetBoundingBox();
						CreatePicture((int)rect.Width, (int)rect.Height);
						needDraw = true;
					}
					else
						needDraw = false;
				}
				else
					elements.Add(element);
			}
		}

		public virtual void EndElement(object element)
		{
			// Only the root's end has an effect; the recording is closed only on a pass that drew,
			// but the picture is replayed onto Canvas on every pass.
			if (element == rootElement)
			{
				if (needDraw)
				{
					resultPicture.EndRecording();
					pictureCanvas = null;
				}

				needDraw = false;
				rootElement = null;

				resultPicture.Draw(Canvas);
			}
		}

		public virtual void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
		{
			// In cached mode the shape is drawn only while recording; on replay passes the call is
			// skipped because the picture already holds it.
			if (!Cashed || needDraw)
			{
				// RectF takes left, top, right, bottom, so size is added to location: (10, 20)
				// with size 30 by 40 becomes 10, 20, 40, 60.
				using (RectF rect = new RectF((float)location.X, (float)location.Y, (float)(location.X + size.X), (float)(location.Y + size.Y)))
				{
					if (fill != null)
						using (GPaint fillPaint = GraphicsConverters.AsPaint(fill, location, location + size, currentOpacity))
						{
							// Zero radius draws a plain rectangle; otherwise the same radius is
							// used on both axes of each corner.
							if (cornerRadius == 0)
								DrawCanvas.DrawRect(rect, fillPaint.Paint);
							else
								DrawCanvas.DrawRoundRect(rect, (float)cornerRadius, (float)cornerRadius, fillPaint.Paint);
						}

					// The border is drawn after the fill so it sits on top; a pen with no stroke
					// or zero width draws nothing.
					if (pen != null && pen.Stroke != null && pen.StrokeWidth != 0)
						using (GPaint borderPaint = GraphicsConverters.AsPaint(pen, location, location + size, currentOpacity))
						{
							if (cornerRadius == 0)
								DrawCanvas.DrawRect(rect, borderPaint.Paint);
							else
								DrawCanvas.DrawRoundRect(rect, (float)cornerRadius, (float)cornerRadius, borderPaint.Paint);
						}
				}
			}
		}

		public virtual void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
		{
			if (!Cashed || needDraw)
			{
				using (RectF rect = new RectF((float)location.X, (float)location.Y, (float)(location.X + size.X), (float)(location.Y + size.Y)))
				{
					if (fill != null)
						using (GPaint fillPaint = GraphicsConverters.AsPaint(fill, location, location + size, currentOpacity))
							DrawCanvas.DrawOval(rect, fillPaint.Paint);

					if (pen != null && pen.StrokeWidth != 0 && pen.Stroke != null)
						using (GPaint borderPaint = GraphicsConverters.AsPaint(pen, location, location + size, currentOpacity))
							DrawCanvas.DrawOval(rect, borderPaint.Paint);
				}
			}
		}

		public virtual void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
		{
			if (!Cashed || needDraw)
				if (pen != null && pen.Stroke != null && pen.StrokeWidth != 0)
					using (GPaint borderPaint = GraphicsConverters.AsPaint(pen, startPoint, endPoint, currentOpacity))
						DrawCanvas.DrawLine((float)startPoint.X, (float)startPoint.Y, (float)endPoint.X, (float)endPoint.Y, borderPaint.Paint);
		}

		public virtual void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
		{
			if (!Cashed || needDraw)
			{
				using (Android.Graphics.Path path = new Android.Graphics.Path())
				{
					// Even-odd fill, so areas covered by two overlapping subpaths of a group come
					// out as holes.
					path.SetFillType(Android.Graphics.Path.FillType.EvenOdd);
					GeometryBuilder.BuildGeometry(geometry, path);
					using (RectF geometryBounds = new RectF())
					{
						// The exact bounds of the built path, not the geometry's own box, are the
						// two points the paints are built against.
						path.ComputeBounds(geometryBounds, false);
						// Fill is skipped when null, transparent, or when the geometry is a path
						// marked as not filled; the pen below is applied whenever present, with no
						// width check.
						if (fill != null && !FillPattern.IsFillTransparent(fill) && !(geometry is DrawingPathGeometry pathGeometry && !pathGeometry.IsFilled))
							using (GPaint fillPaint = GraphicsConverters.AsPaint(fill, new Vector2D(geometryBounds.Left, geometryBounds.Top), new Vector2D(geometryBounds.Right, geometryBounds.Bottom), currentOpacity))
								DrawCanvas.DrawPath(path, fillPaint.Paint);
						if (pen != null)
						{

							using (GPaint borderPaint = GraphicsConverters.AsPaint(pen, new Vector2D(geometryBounds.Left, geometryBounds.Top), new Vector2D(geometryBounds.Right, geometryBounds.Bottom), currentOpacity))
								DrawCanvas.DrawPath(path, borderPaint.Paint);
						}
					}
				}
			}
		}

		public virtual void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat)
		{
			if (!Cashed || needDraw)
				DrawTextInternal(text, bounds, vAlign, textAlign, font, textFill, null, true);
		}

		/// <summary>
		/// Point-anchored text: the box is the measured multiline block placed at the position,
		/// text is top-aligned in it and not clipped.
		/// </summary>
		public virtual void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat)
		{
			if (!Cashed || needDraw)
			{
				if (!string.IsNullOrEmpty(text))
				{
					Vector2D size = TextMeasureUtilities.GetMultilineBlockSize(this, text, font);
					Rectangle2D bounds = new Rectangle2D(new Vector2D(position.X, position.Y), new Vector2D(size.X, size.Y));
					DrawTextInternal(text, bounds, VAlign.Top, textAlign, font, textFill, null, false);
				}
			}
		}

		/// <summary>
		/// Wraps the text to the bounds width, then draws each line at its own baseline, stepping
		/// down one line height per line; null or empty text draws nothing.
		/// </summary>
		void DrawTextInternal(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, bool clip)
		{
			if (!string.IsNullOrEmpty(text))
			{
				using (GPaint borderPaint = GraphicsConverters.AsPaint(textFill, bounds.TopLeft, bounds.BottomRight, currentOpacity))
				{
					GraphicsConverters.SetFont(borderPaint, font);

					string[] lines = TextMeasureUtilities.SplitTextWithTransfers(this, bounds.Width, text, font);
					using (Paint.FontMetrics fontMetrics = borderPaint.GetFontMetrics())
					{
						// Ascent is negative in Android font metrics, so Ascent -20 and Bottom 5
						// give a line height of 25.
						float lineHeight = fontMetrics.Bottom - fontMetrics.Ascent;
						float textHeight = lineHeight * lines.Length;
						float startY = 0;
						switch (vAlign)
						{
							case VAlign.Top:
								// With bounds.Top 0 and Ascent -20 the first baseline is at 20.
								startY = (float)bounds.Top - fontMetrics.Ascent;
								break;
							case VAlign.Bottom:
								startY = (float)(bounds.Bottom - textHeight - fontMetrics.Ascent);
								break;
							case VAlign.Middle:
								// Centres the block: 3 lines of 25, Top 0, Height 100 give 0 + 50
								// + 37.5 - 50 - 5 = 32.5, which is the top of a centred 75-high
								// block (12.5) plus the ascent 20.
								startY = (float)(bounds.Top + bounds.Height / 2 + textHeight / 2 - lineHeight * (lines.Length - 1) - fontMetrics.Bottom);
								break;
						}

						foreach (string line in lines)
						{
							float startPointX = 0;
							var textWidth = borderPaint.MeasureText(line);
							switch (textAlign)
							{
								case TextAlign.Left:
									borderPaint.TextAlign = Paint.Align.Left;
									startPointX = (float)bounds.Left;
									break;
								case TextAlign.Center:
									borderPaint.TextAlign = Paint.Align.Left;
									startPointX = (float)(bounds.Left + bounds.Width / 2 - textWidth / 2);
									break;
								case TextAlign.Right:
									// Right alignment makes Android anchor the line's right end at
									// bounds.Right, so no width is subtracted.
									borderPaint.TextAlign = Paint.Align.Right;
									startPointX = (float)bounds.Right;
									break;
							}

							// Save/Restore around each line keeps the clip from piling up onto
							// later lines and later draws.
							DrawCanvas.Save();
							if (clip)
								using (RectF clipRect = GraphicsConverters.AsRectF(bounds))
									DrawCanvas.ClipRect(clipRect);

							DrawCanvas.DrawText(line, startPointX, startY, borderPaint.Paint);
							DrawCanvas.Restore();

							startY += lineHeight;
						}

					}
				}
			}
		}

		/// <summary>
		/// Decodes twice: first only the header for the pixel size, then the pixels with a sample
		/// size that scales large images down toward the target size.
		/// </summary>
		protected Bitmap CreateImage(ImageData image, Vector2D size)
		{
			BitmapFactory.Options options = new BitmapFactory.Options { InJustDecodeBounds = true };

			BitmapFactory.DecodeByteArray(image.ImageStream, 0, image.ImageStream.Length, options);
			int imageHeight = options.OutHeight;
			int imageWidth = options.OutWidth;

			int inSampleSize = 1;
			// An empty target size decodes at full resolution.
			if (size != Vector2D.Empty)
			{
				if (imageWidth > size.X || imageHeight > size.Y)
				{
					// Uses the larger ratio, truncated: a 1000 by 400 image for a 200 by 200
					// target gives max(5, 2) = 5; the floor of 1 keeps full size when both ratios
					// are below 1.
					inSampleSize = (int)Math.Max(Math.Max(imageWidth / size.X, imageHeight / size.Y), 1.0d);
				}
			}

			options.InSampleSize = inSampleSize;
			options.InJustDecodeBounds = false;
			return BitmapFactory.DecodeByteArray(image.ImageStream, 0, image.ImageStream.Length, options);
		}

		public virtual void DrawImage(ImageData image, Vector2D location, Vector2D size)
		{
			if (!Cashed || needDraw)
			{
				Bitmap bitmap = CreateImage(image, size);
				// While a picture exists the bitmap is added to its Bitmaps list alongside the
				// recording; otherwise it is only drawn.
				if (resultPicture != null)
					resultPicture.Bitmaps.Add(bitmap);

				if (bitmap != null)
				{
					// Any exception in this block is swallowed, so an image that fails to draw is
					// just left out.
					try
					{
						Rect from = new Rect(0, 0, bitmap.Width, bitmap.Height);
						RectF to = GraphicsConverters.AsRectF(new Rectangle2D(location, size));
						using (GPaint paint = GPaint.NewPaint())
						{
							// Opacity 0.5 gives alpha 127 after truncation.
							paint.Alpha = (int)(currentOpacity * 255);
							DrawCanvas.DrawBitmap(bitmap, from, to, paint.Paint);
						}
					}
					catch
					{
					}
				}
			}
		}

		public virtual void StartTransform(AffineTransform transform)
		{
			// Must be paired with EndTransform; currentTransform mirrors the canvas as the
			// previous matrix combined with this transform.
			DrawCanvas.Save(SaveFlags.Matrix);
			using (Matrix aTransform = GraphicsConverters.AsMatrix(transform))
			{
				DrawCanvas.Concat(aTransform);
				transforms.Push(currentTransform);

				// A fresh matrix is made so the one just pushed keeps its value for EndTransform
				// to restore.
				currentTransform = new Matrix(currentTransform);
				currentTransform.SetConcat(currentTransform, aTransform);
			}
		}

		public virtual void EndTransform()
		{
			// Undoes the canvas save, disposes the combined matrix and pops the previous one;
			// without a matching StartTransform the stack is empty and Pop throws.
			DrawCanvas.Restore();

			if (currentTransform != null)
				currentTransform.Dispose();

			currentTransform = transforms.Pop();
		}

		Matrix currentTransform = new Matrix();
		Stack<Matrix> transforms = new Stack<Matrix>();

		public virtual void StartOpacityLayer(double opacity, Shadow shadow)
		{
			// Opacity is multiplied, not replaced: a 0.5 layer inside a 0.8 layer gives 0.4 to
			// every paint until EndOpacityLayer pops it back.
			DrawCanvas.Save(SaveFlags.HasAlphaLayer);
			opacities.Push(currentOpacity);
			currentOpacity *= opacity;
		}

		public virtual void EndOpacityLayer()
		{
			DrawCanvas.Restore();
			currentOpacity = opacities.Pop();
		}

		double currentOpacity = 1;
		Stack<double> opacities = new Stack<double>();

		/// <summary>
		/// Width is the sum of per-character advances; height is Bottom minus Ascent, the same step
		/// DrawTextInternal uses between lines.
		/// </summary>
		public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat)
		{
			using (var textPaint = GraphicsConverters.AsPaint(font))
			{
				Paint.FontMetrics fontMetrics = textPaint.GetFontMetrics();
				textPaint.MeasureText(text);
				float lineHeight = fontMetrics.Bottom - fontMetrics.Ascent;
				float[] widths = new float[text.Length];
				textPaint.GetTextWidths(text, widths);
				return new Vector2D(widths.Sum(), lineHeight);
			}
		}

		/// <summary>
		/// Multiline sizing is delegated to TextMeasureUtilities, which gets this context back as
		/// its line measurer.
		/// </summary>
		public Vector2D MeasureText(string text, Font font, TextFormat textFormat)
		{
			return TextMeasureUtilities.GetMultilineBlockSize(this, text, font);
		}

		public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat)
		{
			return TextMeasureUtilities.GetMultilineBlockSize(this, size, text, font);
		}

		public virtual ImageSize MeasureImage(ImageData image)
		{
			// Only the header is decoded; the result always reports 96 as its resolution value.
			BitmapFactory.Options options = new BitmapFactory.Options { InJustDecodeBounds = true };
			using (var bitmap = BitmapFactory.DecodeByteArray(image.ImageStream, 0, image.ImageStream.Length, options))
				return new ImageSize(new Vector2D(options.OutWidth, options.OutHeight), options.OutWidth, options.OutHeight, 96);
		}

		/// <summary>
		/// Only drops the Canvas reference; the recorded picture is released through Clear.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (disposing)
			{
				Canvas = null;
			}
		}

		#region Члены IDisposable

		public void Dispose()
		{
			Dispose(true);
		}

		#endregion
	}
}
