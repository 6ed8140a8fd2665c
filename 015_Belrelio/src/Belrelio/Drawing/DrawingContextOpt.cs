/*
 * Caches a separate recorded MPicture for each non-composite element, keyed by the element object,
 * and replays it onto Canvas when the element ends. The first StartElement for an element opens a
 * 10000 by 10000 recording and captures every draw call until EndElement. Later passes find the
 * cached picture and leave pictureCanvas null, so the draw calls are skipped and only the replay
 * happens. Composite elements get no picture of their own; their children record one each.
 * Transforms and opacity layers go to the recording canvas while recording and to Canvas
 * otherwise, so transforms opened around an element apply to its replay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Belrelio;
using Android.Graphics;

namespace Belrelio.Drawing
{
	public class DrawingContextOpt : IDrawingContext, ITextMeasure, IDisposable
	{
		/// <summary>
		/// Non-null exactly while a picture is being recorded; every draw method uses it as its
		/// gate, so draw calls outside a recording are dropped.
		/// </summary>
		private Canvas pictureCanvas;
		/// <summary>
		/// Picture of the element between its StartElement and EndElement; there is one slot, so a
		/// non-composite element's Start/End pair must not enclose another element's.
		/// </summary>
		private MPicture currentPicture;
		/// <summary>
		/// Lookups use the element objects' own Equals and GetHashCode.
		/// </summary>
		private Dictionary<object, MPicture> pictures = new Dictionary<object, MPicture>();

		public DrawingContextOpt()
		{
			
		}

		public DrawingContextOpt(Canvas canvas)
		{
			// Canvas receives the replays in EndElement and must be set before the first one.
			Canvas = canvas;
		}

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
		/// Dropping the entry makes the next StartElement for that element record afresh; unknown
		/// elements are ignored.
		/// </summary>
		public void RemoveObject(object element)
		{
			if (pictures.ContainsKey(element))
				pictures.Remove(element);
		}
		/// <summary>
		/// Forgets every picture, so each element is recorded again on its next StartElement.
		/// </summary>
		public void Clear()
		{
			pictures.Clear();
		}

		public virtual void StartElement(object element)
		{
			// Если это не композитный элемент
			if (!(element is ICompositeDrawingElement))
			{
				// Если в общем кэше нет растра для данного визуального элемента
				if (!pictures.ContainsKey(element))
				{
					// Создаём картинку и в неё рисуем
					currentPicture = new MPicture();
					// The fixed 10000 by 10000 area is used for every element, whatever its
					// bounds.
					pictureCanvas = currentPicture.BeginRecording(10000, 10000);
					// Добавляем её в кэш
					pictures[element] = currentPicture;
				}
				
				// В противном случае
			    else
				{
					// Берём из общего кэша
					currentPicture = pictures[element];
					// The cached picture already holds this element's drawing, so a null canvas
					// turns the draw calls below into no-ops.
					pictureCanvas = null;
				}
			}

			//// Иначе
			else
			{
				// Сбрасываем указатель на текущий элемент.
				currentPicture = null;
				// With both cleared, draw calls issued for the composite itself are skipped.
				pictureCanvas = null;
			}
		}

		public virtual void EndElement(object element)
		{
			//// Если не композитный
			if (!(element is ICompositeDrawingElement))
			{
				// Если мы ещё рисуем в её кэш, то заканчивает его.
				if (pictureCanvas != null)
				{
					// The recording is closed only on the pass that opened it; cached passes
					// arrive here with pictureCanvas already null.
					currentPicture.EndRecording();
					pictureCanvas = null;
				}

				// Replayed on every pass onto Canvas in its current state, including any transform
				// or opacity layer begun outside the element.
				Canvas.DrawPicture(currentPicture);

				// Обнуляем указатель на растр элемента
				currentPicture = null;
			}

		}

		public virtual void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius,
			FillPattern fill, Pen pen)
		{
			// Drawn only while recording; when the element's picture is cached, the replay in
			// EndElement supplies the shape instead.
			if (pictureCanvas != null)
			{
				// Location and location plus size give left, top, right, bottom: (5, 5) with size
				// 10 by 20 becomes 5, 5, 15, 25.
				using (RectF rect = new RectF((float) location.X, (float) location.Y, (float) (location.X + size.X),
					(float) (location.Y + size.Y)))
				{
					if (fill != null)
						using (GPaint fillPaint = GraphicsConverters.AsPaint(fill, location, location + size, currentOpacity))
						{
							// Zero radius draws a plain rectangle; otherwise the same radius is
							// used on both axes of each corner.
							if (cornerRadius == 0)
								DrawCanvas.DrawRect(rect, fillPaint.Paint);
							else
								DrawCanvas.DrawRoundRect(rect, (float) cornerRadius, (float) cornerRadius, fillPaint.Paint);
						}

					// The border goes on top of the fill; a pen with no stroke or zero width draws
					// nothing.
					if (pen != null && pen.Stroke != null && pen.StrokeWidth != 0)
						using (GPaint borderPaint = GraphicsConverters.AsPaint(pen, location, location + size, currentOpacity))
						{
							if (cornerRadius == 0)
								DrawCanvas.DrawRect(rect, borderPaint.Paint);
							else
								DrawCanvas.DrawRoundRect(rect, (float) cornerRadius, (float) cornerRadius, borderPaint.Paint);
						}
				}
			}
		}

		public virtual void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
		{
			if (pictureCanvas != null)
			{
				using (RectF rect = new RectF((float) location.X, (float) location.Y, (float) (location.X + size.X),
					(float) (location.Y + size.Y)))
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
			// Drawn only while recording and only for a pen with a stroke of non-zero width; the
			// paint is built from start point to end point.
			if (pictureCanvas != null && pen != null && pen.Stroke != null && pen.StrokeWidth != 0)
				using (GPaint borderPaint = GraphicsConverters.AsPaint(pen, startPoint, endPoint, currentOpacity))
					DrawCanvas.DrawLine((float) startPoint.X, (float) startPoint.Y, (float) endPoint.X, (float) endPoint.Y,
						borderPaint.Paint);
		}

		public virtual void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
		{
			if (pictureCanvas != null)
			{
				using (Android.Graphics.Path path = new Android.Graphics.Path())
				{
					// Even-odd fill, so areas covered twice by overlapping subpaths are left
					// empty.
					path.SetFillType(Android.Graphics.Path.FillType.EvenOdd);
					GeometryBuilder.BuildGeometry(geometry, path);
					using (RectF geometryBounds = new RectF())
					{
						// The built path's exact bounds are the two points the fill and stroke
						// paints are built against.
						path.ComputeBounds(geometryBounds, false);
						// Fill is skipped when null, transparent, or when a path geometry is
						// marked not filled; the pen is applied whenever non-null, without a width
						// check.
						if (fill != null && !FillPattern.IsFillTransparent(fill) && !(geometry is DrawingPathGeometry pathGeometry && !pathGeometry.IsFilled))
							using (GPaint fillPaint = GraphicsConverters.AsPaint(fill,
								new Vector2D(geometryBounds.Left, geometryBounds.Top),
								new Vector2D(geometryBounds.Right, geometryBounds.Bottom), currentOpacity))
								DrawCanvas.DrawPath(path, fillPaint.Paint);
						
						if (pen != null)
						{

							using (GPaint borderPaint = GraphicsConverters.AsPaint(pen,
								new Vector2D(geometryBounds.Left, geometryBounds.Top),
								new Vector2D(geometryBounds.Right, geometryBounds.Bottom), currentOpacity))
								DrawCanvas.DrawPath(path, borderPaint.Paint);
						}
					}
				}
			}
		}

		public virtual void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign,
			Font font, FillPattern textFill, TextFormat textFormat)
		{
			// Bounded text is clipped to its rectangle line by line.
			if (pictureCanvas != null)
				DrawTextInternal(text, bounds, vAlign, textAlign, font, textFill, null, true, textFormat);
		}

		public virtual void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat)
		{
			if (pictureCanvas != null && !string.IsNullOrEmpty(text))
			{
				// For text drawn at a point, the bounds come from the measured block, so there is
				// no clipping; the alignment places each line inside the block.
				Vector2D size = TextMeasureUtilities.GetMultilineBlockSize(this, text, font);
				Rectangle2D bounds = new Rectangle2D(new Vector2D(position.X, position.Y), new Vector2D(size.X, size.Y));
				DrawTextInternal(text, bounds, VAlign.Top, textAlign, font, textFill, null, false, textFormat);
			}
		}

		/// <summary>
		/// Hands everything except textFormat to DrawTextInternal1, which does the layout.
		/// </summary>
		void DrawTextInternal(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font,
			FillPattern textFill, FillPattern textBackground, bool clip, TextFormat textFormat)
		{
			DrawTextInternal1(text, bounds, vAlign, textAlign, font, textFill, textBackground, clip);
		}


		void DrawTextInternal1(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font,
			FillPattern textFill, FillPattern textBackground, bool clip)
		{
			if (!string.IsNullOrEmpty(text))
			{
				using (GPaint borderPaint = GraphicsConverters.AsPaint(textFill, bounds.TopLeft, bounds.BottomRight, currentOpacity))
				{
					GraphicsConverters.SetFont(borderPaint, font);

					// Lines are wrapped to bounds.Width using this context's own measuring; each
					// then gets its own baseline.
					string[] lines = TextMeasureUtilities.SplitTextWithTransfers(this, bounds.Width, text, font);
					using (Paint.FontMetrics fontMetrics = borderPaint.GetFontMetrics())
					{
						// Ascent is negative, so Ascent -16 and Bottom 4 give a line height of 20.
						float lineHeight = fontMetrics.Bottom - fontMetrics.Ascent;
						float textHeight = lineHeight * lines.Length;
						float startY = 0;
						switch (vAlign)
						{
							case VAlign.Top:
								startY = (float) bounds.Top - fontMetrics.Ascent;
								break;
							case VAlign.Bottom:
								// The block ends at bounds.Bottom: 2 lines of 20 with Bottom 100
								// put the first baseline at 100 - 40 + 16 = 76.
								startY = (float) (bounds.Bottom - textHeight - fontMetrics.Ascent);
								break;
							case VAlign.Middle:
								// Centres the block: 2 lines of 20, Top 0, Height 60 give 0 + 30 +
								// 20 - 20 - 4 = 26, the top of a centred 40-high block (10) plus
								// the ascent 16.
								startY = (float) (bounds.Top + bounds.Height / 2 + textHeight/2 - lineHeight * (lines.Length-1) - fontMetrics.Bottom);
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
									startPointX = (float) bounds.Left;
									break;
								case TextAlign.Center:
									borderPaint.TextAlign = Paint.Align.Left;
									startPointX = (float) (bounds.Left + bounds.Width/2 - textWidth/2);
									break;
								case TextAlign.Right:
									// Android anchors the line's right end at bounds.Right, so no
									// width is subtracted.
									borderPaint.TextAlign = Paint.Align.Right;
									startPointX = (float) bounds.Right;
									break;
							}

							// Save/Restore per line keeps each clip from leaking into the next
							// line or later draws.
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
		/// Decodes the header first for the pixel size, then decodes the pixels with a sample size
		/// that shrinks images larger than the target.
		/// </summary>
		protected Bitmap CreateImage(ImageData image, Vector2D size)
		{
			BitmapFactory.Options options = new BitmapFactory.Options {InJustDecodeBounds = true};
			BitmapFactory.DecodeByteArray(image.ImageStream, 0, image.ImageStream.Length, options);
			int imageHeight = options.OutHeight;
			int imageWidth = options.OutWidth;

			int inSampleSize = 1;
			// An empty target size decodes at full resolution.
			if (size != Vector2D.Empty)
			{
				if (imageWidth > size.X || imageHeight > size.Y)
				{
					// Uses the larger ratio, truncated: 800 by 600 for a 400 by 400 target gives
					// max(2, 1.5) = 2; the floor of 1 applies when both ratios are below 1.
					inSampleSize = (int) Math.Max(Math.Max(imageWidth/size.X, imageHeight/size.Y), 1.0d);
				}
			}

			options.InSampleSize = inSampleSize;
			options.InJustDecodeBounds = false;
			return BitmapFactory.DecodeByteArray(image.ImageStream, 0, image.ImageStream.Length, options);
		}


		public virtual void DrawImage(ImageData image, Vector2D location, Vector2D size)
		{
			if (pictureCanvas != null)
			{
				Bitmap bitmap = CreateImage(image, size);
			    // A non-null pictureCanvas means currentPicture is set, so the bitmap is added to
			    // the picture being recorded.
			    currentPicture.Bitmaps.Add(bitmap);
				if (bitmap != null)
				{
					// Any exception in this block is swallowed and the image is simply left out.
					try
					{
						Rect from = new Rect(0, 0, bitmap.Width, bitmap.Height);
						RectF to = GraphicsConverters.AsRectF(new Rectangle2D(location, size));
						using (GPaint paint = GPaint.NewPaint())
						{
							// Opacity 0.25 gives alpha 63 after truncation.
							paint.Alpha = (int) (currentOpacity*255);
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
			// Must be paired with EndTransform; while not recording the transform is applied to
			// Canvas and so also affects replays drawn inside it.
			DrawCanvas.Save(SaveFlags.Matrix);
			using (Matrix aTransform = GraphicsConverters.AsMatrix(transform))
			{
				DrawCanvas.Concat(aTransform);
				transforms.Push(currentTransform);

				// A fresh matrix is made so the pushed one keeps its value for EndTransform to
				// restore.
				currentTransform = new Matrix(currentTransform);
				currentTransform.SetConcat(currentTransform, aTransform);
			}
		}

		public virtual void EndTransform()
		{
			// Undoes the canvas save, disposes the combined matrix and pops the previous one; an
			// unmatched call pops an empty stack and throws.
			DrawCanvas.Restore();

			if (currentTransform != null)
				currentTransform.Dispose();

			currentTransform = transforms.Pop();
		}

		Matrix currentTransform = new Matrix();
		Stack<Matrix> transforms = new Stack<Matrix>();

		public virtual void StartOpacityLayer(double opacity, Shadow shadow)
		{
			// Opacity multiplies through nesting: 0.5 inside 0.6 gives 0.3 until EndOpacityLayer
			// pops the previous value back.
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
	    /// used between drawn lines.
	    /// </summary>
	    public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat)
	    {
            using(var textPaint = GraphicsConverters.AsPaint(font))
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
        /// Multiline sizing is delegated to TextMeasureUtilities, which calls back into this
        /// context for single lines.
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
			// Only the header is decoded; the resolution value in the result is always 96.
			BitmapFactory.Options options = new BitmapFactory.Options {InJustDecodeBounds = true};
			using(var bitmap = BitmapFactory.DecodeByteArray(image.ImageStream, 0, image.ImageStream.Length, options))
				return new ImageSize(new Vector2D(options.OutWidth, options.OutHeight), options.OutWidth, options.OutHeight, 96);
		}

        /// <summary>
        /// Only drops the Canvas reference; cached pictures are released through Clear or
        /// RemoveObject.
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
