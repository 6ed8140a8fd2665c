// Stand-in for Android's android.graphics.Bitmap (Mono.Android's Android.Graphics.Bitmap with its Config and
// CompressFormat): called members only, held as a SkiaSharp SKBitmap.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// A grid of pixels that a canvas draws into; Compress writes it as PNG or JPEG.
    /// </summary>
    public class Bitmap : IDisposable
    {
        public enum Config { Argb8888 }

        public enum CompressFormat { Jpeg, Png }

        internal Bitmap(SKBitmap bitmap)
        {
            SKBitmap = bitmap;
        }

        internal SKBitmap SKBitmap { get; private set; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            SKBitmap bitmap = new SKBitmap(new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Premul));
            bitmap.Erase(SKColors.Transparent);
            return new Bitmap(bitmap);
        }

        public int Width
        {
            get { return SKBitmap.Width; }
        }

        public int Height
        {
            get { return SKBitmap.Height; }
        }

        public int Density { get; set; }

        /// <summary>
        /// The colour of one pixel as a packed ARGB int, not premultiplied.
        /// </summary>
        public int GetPixel(int x, int y)
        {
            return unchecked((int)(uint)SKBitmap.GetPixel(x, y));
        }

        /// <summary>
        /// Writes the pixels to the stream in the format; quality counts for JPEG only.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            SKEncodedImageFormat skFormat = format == CompressFormat.Jpeg ? SKEncodedImageFormat.Jpeg : SKEncodedImageFormat.Png;
            using (SKImage image = SKImage.FromBitmap(SKBitmap))
            using (SKData data = image.Encode(skFormat, quality))
            {
                if (data == null)
                {
                    return false;
                }

                data.SaveTo(stream);
                return true;
            }
        }

        /// <summary>
        /// Android frees the pixels early here; this stand-in leaves them to the collector.
        /// </summary>
        public void Recycle()
        {
        }

        public void Dispose()
        {
        }
    }
}
