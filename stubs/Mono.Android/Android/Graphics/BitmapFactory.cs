// Stand-in for Android's android.graphics.BitmapFactory (Mono.Android's Android.Graphics.BitmapFactory with its
// Options): called members only, decoding with SkiaSharp.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// Decodes PNG, JPEG and the other formats Skia reads into bitmaps.
    /// </summary>
    public static class BitmapFactory
    {
        public class Options
        {
            /// <summary>
            /// When set, only OutWidth and OutHeight are filled in and no bitmap is returned.
            /// </summary>
            public bool InJustDecodeBounds { get; set; }

            /// <summary>
            /// Values above 1 decode at 1/n of the size, n rounded down to a power of two.
            /// </summary>
            public int InSampleSize { get; set; }

            public int OutWidth { get; set; }

            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            return DecodeByteArray(data, offset, length, null);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            using (MemoryStream stream = new MemoryStream(data, offset, length))
            {
                return Decode(stream, opts);
            }
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            return DecodeStream(stream, null, null);
        }

        /// <summary>
        /// outPadding is for nine-patch images, which this stand-in does not read; it is left as is.
        /// </summary>
        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            return stream == null ? null : Decode(stream, opts);
        }

        /// <summary>
        /// A stream that holds no image gives null (and OutWidth, OutHeight of -1), as on Android.
        /// </summary>
        private static Bitmap Decode(Stream stream, Options opts)
        {
            using (SKCodec codec = SKCodec.Create(stream))
            {
                if (opts != null)
                {
                    opts.OutWidth = codec == null ? -1 : codec.Info.Width;
                    opts.OutHeight = codec == null ? -1 : codec.Info.Height;
                }

                if (codec == null || (opts != null && opts.InJustDecodeBounds))
                {
                    return null;
                }

                SKBitmap bitmap = SKBitmap.Decode(codec, codec.Info.WithColorType(SKColorType.Bgra8888).WithAlphaType(SKAlphaType.Premul));
                int sample = 1;
                while (opts != null && sample * 2 <= opts.InSampleSize)
                {
                    sample *= 2;
                }

                if (bitmap != null && sample > 1)
                {
                    SKBitmap scaled = bitmap.Resize(new SKImageInfo(Math.Max(1, bitmap.Width / sample), Math.Max(1, bitmap.Height / sample), SKColorType.Bgra8888, SKAlphaType.Premul), new SKSamplingOptions(SKFilterMode.Linear));
                    bitmap.Dispose();
                    bitmap = scaled;
                }

                if (opts != null && bitmap != null)
                {
                    opts.OutWidth = bitmap.Width;
                    opts.OutHeight = bitmap.Height;
                }

                return bitmap == null ? null : new Bitmap(bitmap);
            }
        }
    }
}
