// Stand-in for Android's android.graphics.Canvas (Mono.Android's Android.Graphics.Canvas and the SaveFlags enum):
// called members only, handed on to SkiaSharp's SKCanvas, drawing into a Bitmap's SKBitmap or a Picture's recording.
using System;
using SkiaSharp;

namespace Android.Graphics
{
    [Flags]
    public enum SaveFlags
    {
        Matrix = 1,
        HasAlphaLayer = 4,
    }

    /// <summary>
    /// Draws shapes, text, bitmaps and pictures with a paint, through a stack of transforms and clips.
    /// </summary>
    public class Canvas : IDisposable
    {
        private readonly bool ownsCanvas;

        public Canvas(Bitmap bitmap)
        {
            SKCanvas = new SKCanvas(bitmap.SKBitmap);
            ownsCanvas = true;
        }

        internal Canvas(SKCanvas canvas)
        {
            SKCanvas = canvas;
        }

        internal SKCanvas SKCanvas { get; private set; }

        public int Save()
        {
            return SKCanvas.Save();
        }

        /// <summary>
        /// Saves matrix and clip alike, whatever the flags (as Android does since API 26).
        /// </summary>
        public int Save(SaveFlags saveFlags)
        {
            return SKCanvas.Save();
        }

        public void Restore()
        {
            SKCanvas.Restore();
        }

        public void Concat(Matrix matrix)
        {
            SKCanvas.SetMatrix(SKCanvas.TotalMatrix.PreConcat(matrix.SKMatrix));
        }

        public void Scale(float sx, float sy)
        {
            SKCanvas.Scale(sx, sy);
        }

        public void Translate(float dx, float dy)
        {
            SKCanvas.Translate(dx, dy);
        }

        public bool ClipRect(RectF rect)
        {
            SKCanvas.ClipRect(rect.SKRect);
            return !SKCanvas.IsClipEmpty;
        }

        public bool ClipRect(int left, int top, int right, int bottom)
        {
            SKCanvas.ClipRect(new SKRect(left, top, right, bottom));
            return !SKCanvas.IsClipEmpty;
        }

        public void DrawColor(Color color)
        {
            SKCanvas.DrawColor(new SKColor((uint)color.ToArgb()), SKBlendMode.SrcOver);
        }

        public void DrawRect(RectF rect, Paint paint)
        {
            SKCanvas.DrawRect(rect.SKRect, paint.SKPaint);
        }

        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint)
        {
            SKCanvas.DrawRoundRect(rect.SKRect, rx, ry, paint.SKPaint);
        }

        public void DrawOval(RectF oval, Paint paint)
        {
            SKCanvas.DrawOval(oval.SKRect, paint.SKPaint);
        }

        public void DrawCircle(float cx, float cy, float radius, Paint paint)
        {
            SKCanvas.DrawCircle(cx, cy, radius, paint.SKPaint);
        }

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint)
        {
            SKCanvas.DrawLine(startX, startY, stopX, stopY, paint.SKPaint);
        }

        public void DrawPath(Path path, Paint paint)
        {
            SKCanvas.DrawPath(path.SKPath, paint.SKPaint);
        }

        /// <summary>
        /// Draws text with its baseline at y; x is its left or right by the paint's TextAlign.
        /// </summary>
        public void DrawText(string text, float x, float y, Paint paint)
        {
            SKTextAlign align = paint.TextAlign == Paint.Align.Right ? SKTextAlign.Right : SKTextAlign.Left;
            SKCanvas.DrawText(text, x, y, align, paint.SKFont, paint.SKPaint);
        }

        /// <summary>
        /// Draws the src part of the bitmap (all of it when src is null) scaled into dst; the paint's
        /// alpha fades it.
        /// </summary>
        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint)
        {
            SKRect source = src == null ? new SKRect(0, 0, bitmap.Width, bitmap.Height) : new SKRect(src.Left, src.Top, src.Right, src.Bottom);
            using (SKImage image = SKImage.FromBitmap(bitmap.SKBitmap))
            {
                SKCanvas.DrawImage(image, source, dst.SKRect, new SKSamplingOptions(SKFilterMode.Linear), paint == null ? null : paint.SKPaint);
            }
        }

        public void DrawPicture(Picture picture)
        {
            picture.Draw(this);
        }

        public void Dispose()
        {
            if (ownsCanvas)
            {
                SKCanvas.Dispose();
            }
        }
    }
}
