using System.IO;

namespace Belrelio.Drawing.Pdf
{
    /// <summary>
    /// JPEG image XObject (DCTDecode), with an optional soft mask for its alpha channel. Page
    /// content paints it with /X plus its object number and the Do operator.
    /// </summary>
    public class PdfImage : PdfPageContent
    {
        /// <summary>
        /// addToPage lists the image in the page's XObject resources; an image painted only inside
        /// a pattern cell is listed in the pattern's own resources instead.
        /// </summary>
        public PdfImage(PdfPage page, Vector2D size, ImageData image, PdfImageMask mask, bool addToPage) : base(page)
        {
            Size = size;
            Image = image;
            Mask = mask;
            if (addToPage)
            {
                page.AddXObject(this);
            }
        }

        public ImageData Image { get; }
        public Vector2D Size { get; }
        public PdfImageMask Mask { get; }

        protected override void WriteBody(StreamWriter writer)
        {
            var data = Image.ImageStream;
            int width = (int)Size.X, height = (int)Size.Y, components = 3;
            // The frame header of the JPEG gives its true pixel size and color components, which
            // the image dictionary must match.
            ReadJpegFrame(data, ref width, ref height, ref components);
            var colorSpace = components == 1 ? "/DeviceGray" : components == 4 ? "/DeviceCMYK" : "/DeviceRGB";
            writer.WriteLine($"/Type /XObject /Subtype /Image /ColorSpace {colorSpace} /Filter /DCTDecode /BitsPerComponent 8");
            writer.WriteLine($"/Name /X{Num}");
            writer.WriteLine($"/Width {width}");
            writer.WriteLine($"/Height {height}");
            if (components == 4)
            {
                // Adobe writes CMYK JPEGs inverted.
                writer.WriteLine("/Decode [1 0 1 0 1 0 1 0]");
            }
            if (Mask != null)
            {
                writer.WriteLine($"/SMask {Mask.Num} 0 R");
            }
            Content.BaseStream.Write(data, 0, data.Length);
            base.WriteBody(writer);
        }

        /// <summary>
        /// Finds the first start-of-frame marker (SOF0 to SOF15 but DHT, JPG and DAC) and reads
        /// height, width and the number of components from it. Leaves the values as they are when
        /// there is none.
        /// </summary>
        private static void ReadJpegFrame(byte[] data, ref int width, ref int height, ref int components)
        {
            int i = 2;
            while (i + 9 < data.Length)
            {
                if (data[i] != 0xFF)
                    return;
                var marker = data[i + 1];
                if (marker == 0xFF)
                {
                    i++;
                    continue;
                }
                var length = (data[i + 2] << 8) | data[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = (data[i + 5] << 8) | data[i + 6];
                    width = (data[i + 7] << 8) | data[i + 8];
                    components = data[i + 9];
                    return;
                }
                i += 2 + length;
            }
        }
    }
}
