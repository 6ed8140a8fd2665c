// Stand-in for Android's android.graphics.Matrix (Mono.Android's Android.Graphics.Matrix): called members only,
// held as SkiaSharp's SKMatrix.
using System;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// A 3x3 transform, values in row order: scaleX, skewX, transX, skewY, scaleY, transY, persp0..2.
    /// </summary>
    public class Matrix : IDisposable
    {
        public Matrix()
        {
            SKMatrix = SKMatrix.Identity;
        }

        public Matrix(Matrix src)
        {
            SKMatrix = src == null ? SKMatrix.Identity : src.SKMatrix;
        }

        internal SKMatrix SKMatrix { get; set; }

        public void Reset()
        {
            SKMatrix = SKMatrix.Identity;
        }

        public void SetValues(float[] values)
        {
            SKMatrix = new SKMatrix(values);
        }

        public void GetValues(float[] values)
        {
            SKMatrix.Values.CopyTo(values, 0);
        }

        /// <summary>
        /// Sets this matrix to a x b (b is applied to a point first); a or b may be this matrix.
        /// </summary>
        public bool SetConcat(Matrix a, Matrix b)
        {
            SKMatrix = a.SKMatrix.PreConcat(b.SKMatrix);
            return true;
        }

        public void Dispose()
        {
        }
    }
}
