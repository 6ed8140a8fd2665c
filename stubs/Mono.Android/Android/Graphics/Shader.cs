// Stand-in for Android's android.graphics.Shader, LinearGradient, RadialGradient and BitmapShader (Mono.Android's
// Android.Graphics.Shader with its TileMode, LinearGradient, RadialGradient, BitmapShader): called members only,
// handed on to SkiaSharp's SKShader.
using System.Linq;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// Base of the objects that give a paint its colours across the area drawn.
    /// </summary>
    public class Shader
    {
        public enum TileMode { Clamp, Repeat }

        private SKShader shader;
        private SKMatrix localMatrix = SKMatrix.Identity;

        /// <summary>
        /// The SkiaSharp shader that paints draw with, the local matrix applied.
        /// </summary>
        internal SKShader SKShader
        {
            get { return localMatrix.IsIdentity ? shader : shader.WithLocalMatrix(localMatrix); }
            set { shader = value; }
        }

        /// <summary>
        /// Maps the shader's own space (gradient points, bitmap pixels) onto the canvas; it replaces
        /// any matrix set before.
        /// </summary>
        public void SetLocalMatrix(Matrix localM)
        {
            localMatrix = localM == null ? SKMatrix.Identity : localM.SKMatrix;
        }

        internal static SKShaderTileMode AsSKTileMode(TileMode mode)
        {
            return mode == TileMode.Repeat ? SKShaderTileMode.Repeat : SKShaderTileMode.Clamp;
        }

        internal static SKColor[] AsSKColors(int[] colors)
        {
            return colors.Select(c => new SKColor(unchecked((uint)c))).ToArray();
        }
    }

    /// <summary>
    /// Colours along the line from (x0, y0) to (x1, y1).
    /// </summary>
    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile)
            : this(x0, y0, x1, y1, new int[] { color0.ToArgb(), color1.ToArgb() }, null, tile)
        {
        }

        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile)
        {
            SKShader = SKShader.CreateLinearGradient(new SKPoint(x0, y0), new SKPoint(x1, y1), AsSKColors(colors), positions, AsSKTileMode(tile));
        }
    }

    /// <summary>
    /// A bitmap's pixels, repeated or edge-stretched beyond it.
    /// </summary>
    public class BitmapShader : Shader
    {
        public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY)
        {
            SKShader = SKShader.CreateBitmap(bitmap.SKBitmap, AsSKTileMode(tileX), AsSKTileMode(tileY));
        }
    }

    /// <summary>
    /// Colours from the centre out to the radius.
    /// </summary>
    public class RadialGradient : Shader
    {
        public RadialGradient(float centerX, float centerY, float radius, int[] colors, float[] stops, TileMode tileMode)
        {
            SKShader = SKShader.CreateRadialGradient(new SKPoint(centerX, centerY), radius, AsSKColors(colors), stops, AsSKTileMode(tileMode));
        }
    }
}
