using System;
using System.IO;

namespace Belrelio.Drawing.Gif
{
    /// <summary>
    /// A frame in memory as the image renderer writes it for BitmapFormat.Raw: the bytes "RAW",
    /// the width and height as 32-bit integers, then the pixels row by row, four bytes each in
    /// blue, green, red, alpha order.
    /// </summary>
    public sealed class Bitmap
    {
        private Bitmap(int width, int height, byte[] pixels)
        {
            Width = width;
            Height = height;
            Pixels = pixels;
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// Blue, green, red and alpha of each pixel, rows top to bottom.
        /// </summary>
        public byte[] Pixels { get; }

        public static Bitmap FromStream(Stream stream)
        {
            var reader = new BinaryReader(stream);
            var magic = reader.ReadBytes(3);
            if (magic.Length != 3 || magic[0] != 0x52 || magic[1] != 0x41 || magic[2] != 0x57)
                throw new InvalidDataException("Not a raw bitmap.");
            int width = reader.ReadInt32();
            int height = reader.ReadInt32();
            var pixels = reader.ReadBytes(width * height * 4);
            if (pixels.Length != width * height * 4)
                throw new EndOfStreamException();
            return new Bitmap(width, height, pixels);
        }
    }
}
