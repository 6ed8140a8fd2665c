// Stand-in for Android's android.graphics.Path and PathMeasure (Mono.Android's Android.Graphics.Path with its
// FillType, and PathMeasure): called members only, handed on to SkiaSharp's SKPath and SKPathMeasure.
using System;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// An outline of lines and curves, drawn or filled by a canvas.
    /// </summary>
    public class Path : IDisposable
    {
        public enum FillType { Winding, EvenOdd }

        public Path()
        {
            SKPath = new SKPath();
        }

        internal SKPath SKPath { get; private set; }

        public void SetFillType(FillType fillType)
        {
            SKPath.FillType = fillType == FillType.EvenOdd ? SKPathFillType.EvenOdd : SKPathFillType.Winding;
        }

        public void MoveTo(float x, float y)
        {
            SKPath.MoveTo(x, y);
        }

        public void LineTo(float x, float y)
        {
            SKPath.LineTo(x, y);
        }

        public void QuadTo(float x1, float y1, float x2, float y2)
        {
            SKPath.QuadTo(x1, y1, x2, y2);
        }

        public void CubicTo(float x1, float y1, float x2, float y2, float x3, float y3)
        {
            SKPath.CubicTo(x1, y1, x2, y2, x3, y3);
        }

        public void Close()
        {
            SKPath.Close();
        }

        /// <summary>
        /// Puts the bounds of the path's points (control points included) into bounds; exact is
        /// ignored, as on newer Android versions.
        /// </summary>
        public void ComputeBounds(RectF bounds, bool exact)
        {
            SKRect r = SKPath.Bounds;
            bounds.Left = r.Left;
            bounds.Top = r.Top;
            bounds.Right = r.Right;
            bounds.Bottom = r.Bottom;
        }

        public void Dispose()
        {
            SKPath.Dispose();
        }
    }

    /// <summary>
    /// Measures the length of a path and finds points along it.
    /// </summary>
    public class PathMeasure : IDisposable
    {
        private SKPathMeasure measure = new SKPathMeasure();

        public void SetPath(Path path, bool forceClosed)
        {
            measure.SetPath(path == null ? null : path.SKPath, forceClosed);
        }

        public float Length
        {
            get { return measure.Length; }
        }

        /// <summary>
        /// Puts the point at distance along the path into pos and the unit tangent there into tan;
        /// false (and both left as they were) when the path is empty.
        /// </summary>
        public bool GetPosTan(float distance, float[] pos, float[] tan)
        {
            SKPoint position;
            SKPoint tangent;
            if (!measure.GetPositionAndTangent(distance, out position, out tangent))
            {
                return false;
            }

            if (pos != null)
            {
                pos[0] = position.X;
                pos[1] = position.Y;
            }

            if (tan != null)
            {
                tan[0] = tangent.X;
                tan[1] = tangent.Y;
            }

            return true;
        }

        public void Dispose()
        {
            measure.Dispose();
        }
    }
}
