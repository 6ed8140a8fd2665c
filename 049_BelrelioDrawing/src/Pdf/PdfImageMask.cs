/*
 * Writes an image as an 8-bit gray image XObject. Its dictionary entries go to the header writer,
 * and its pixel bytes are deflated, framed by hand as zlib data and put into Content, which
 * PdfObject.Write emits as the object's stream.
 */
using System.IO;
using System.IO.Compression;

namespace Belrelio.Drawing.Pdf
{
    public class PdfImageMask : PdfPageContent
    {
        public PdfImageMask(PdfPage page, Vector2D size, ImageData image) : base(page)
        {
            Size = size;
            Image = image;
        }

        public ImageData Image { get; }
        public Vector2D Size { get; }
        public double Dpi { get; set; }

        protected override void WriteBody(StreamWriter writer)
        {
            writer.WriteLine($"/Type /XObject /Subtype /Image /ColorSpace /DeviceGray /Filter /FlateDecode /BitsPerComponent 8");
            writer.WriteLine($"/Name /X{Num}");
            writer.WriteLine($"/Width {PdfFile.FormatDouble(Size.X)}");
            writer.WriteLine($"/Height {PdfFile.FormatDouble(Size.Y)}");
            var memoryStream = new MemoryStream();
            // leaveOpen keeps memoryStream readable after the deflater is disposed, and disposing
            // flushes the last compressed block.
            using (var deflateStream = new DeflateStream(memoryStream, CompressionLevel.Optimal, true))
            {
                deflateStream.Write(Image.ImageStream, 0, Image.ImageStream.Length);
            }
            // 0x78 0xDA is a zlib header; DeflateStream writes raw deflate data with no header and
            // no checksum.
            Content.BaseStream.WriteByte(0x78);
            Content.BaseStream.WriteByte(0xda);
            Content.BaseStream.Write(memoryStream.ToArray(), 0, (int)memoryStream.Length);
            // The zlib trailer checksum is taken over the uncompressed image bytes.
            WriteAdler32(Content.BaseStream, Image.ImageStream);
            base.WriteBody(writer);
        }
    }
}
