// Stand-in for Android's android.graphics.Rect and RectF (Mono.Android's Android.Graphics.Rect, RectF): called members
// only.
using System;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// Integer rectangle given by its four edges.
    /// </summary>
    public class Rect
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Width()
        {
            return Right - Left;
        }

        public int Height()
        {
            return Bottom - Top;
        }
    }

    /// <summary>
    /// Float rectangle given by its four edges.
    /// </summary>
    public class RectF : IDisposable
    {
        public RectF()
        {
        }

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }

        /// <summary>
        /// The same rectangle as SkiaSharp's SKRect, for the canvas.
        /// </summary>
        internal SKRect SKRect
        {
            get { return new SKRect(Left, Top, Right, Bottom); }
        }

        public float Width()
        {
            return Right - Left;
        }

        public float Height()
        {
            return Bottom - Top;
        }

        /// <summary>
        /// When r overlaps this rectangle (edges that only touch do not), this rectangle becomes the overlap
        /// and the answer is true; otherwise it is left as it is.
        /// </summary>
        public bool Intersect(RectF r)
        {
            if (Left >= r.Right || r.Left >= Right || Top >= r.Bottom || r.Top >= Bottom)
                return false;
            Left = Math.Max(Left, r.Left);
            Top = Math.Max(Top, r.Top);
            Right = Math.Min(Right, r.Right);
            Bottom = Math.Min(Bottom, r.Bottom);
            return true;
        }

        public void Dispose()
        {
        }
    }
}
