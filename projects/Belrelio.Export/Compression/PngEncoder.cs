/*
 * Writes a WPF bitmap as PNG bytes. Encode converts the bitmap to straight-alpha BGRA, then writes
 * the signature and the IHDR, IDAT and IEND chunks in that order through WriteChunk. WriteChunk
 * frames each chunk as a big-endian length, the type, the data and a CRC-32 from UpdateCrc.
 * UpdateCrc builds its lookup table on first use and keeps it in the static crcTable.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Belrelio.Compression
{
    /// <summary>
    /// Writes a bitmap as a PNG file (8-bit RGBA, no interlacing, one zlib-compressed IDAT chunk) without a WPF
    /// encoder.
    /// </summary>
    public static class PngEncoder
    {
        private static uint[] crcTable;

        public static void Encode(BitmapSource image, Stream stream)
        {
            int width = image.PixelWidth;
            int height = image.PixelHeight;
            // Straight (not premultiplied) alpha, as PNG stores it.
            var source = new FormatConvertedBitmap(image, PixelFormats.Bgra32, null, 0);
            // Each pixel takes four bytes and rows have no padding; for example, a width of 3
            // gives a stride of 12 and a buffer of 12 × height bytes.
            int stride = width * 4;
            byte[] pixels = new byte[stride * height];
            source.CopyPixels(pixels, stride, 0);

            stream.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);

            // Bytes 10 to 12 (the compression, filter and interlace methods) stay 0, which selects
            // deflate, adaptive filtering and no interlacing.
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8; // bit depth
            header[9] = 6; // colour type RGBA
            WriteChunk(stream, "IHDR", header);

            var data = new MemoryStream();
            // ZLibStream adds the zlib header and Adler-32 trailer that IDAT data needs. leaveOpen
            // keeps data usable after the using block, and disposing the stream flushes the last
            // compressed block, so ToArray must come after the block.
            using (var zlib = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[stride + 1];
                for (int y = 0; y < height; y++)
                {
                    // Filter type 0 (none); BGRA turned into RGBA.
                    row[0] = 0;
                    for (int x = 0; x < width; x++)
                    {
                        // For width 3, y = 2 and x = 1, i is 28, and bytes 28 to 31 hold B, G, R
                        // and A. So row[5] gets pixels[30] (red) and row[8] gets pixels[31]
                        // (alpha).
                        int i = y * stride + x * 4;
                        row[1 + x * 4] = pixels[i + 2];
                        row[2 + x * 4] = pixels[i + 1];
                        row[3 + x * 4] = pixels[i];
                        row[4 + x * 4] = pixels[i + 3];
                    }
                    zlib.Write(row, 0, row.Length);
                }
            }
            WriteChunk(stream, "IDAT", data.ToArray());
            WriteChunk(stream, "IEND", new byte[0]);
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] length = new byte[4];
            WriteBigEndian(length, 0, (uint)data.Length);
            stream.Write(length, 0, 4);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            stream.Write(typeBytes, 0, 4);
            stream.Write(data, 0, data.Length);
            // The CRC covers the chunk type and data, not the length.
            uint crc = UpdateCrc(0xFFFFFFFF, typeBytes);
            // The CRC starts from all ones and is inverted at the end, which is the CRC-32
            // convention PNG uses.
            crc = UpdateCrc(crc, data) ^ 0xFFFFFFFF;
            byte[] crcBytes = new byte[4];
            WriteBigEndian(crcBytes, 0, crc);
            stream.Write(crcBytes, 0, 4);
        }

        private static uint UpdateCrc(uint crc, byte[] data)
        {
            if (crcTable == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                crcTable = table;
            }
            foreach (byte b in data)
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc;
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
