using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Belrelio.Drawing.Pdf
{
    /// <summary>
    /// A vector PDF document. Every PdfObject registers itself here when created and gets the next
    /// object number; WriteToStream writes them all in that order, then the cross-reference table
    /// and the trailer. Each NewPage returns the drawing context that draws onto the new page.
    /// </summary>
    public class PdfFile
    {
        private Dictionary<int, long> xrefs = new Dictionary<int, long>();

        public PdfFile(IDrawingProcessor processor, IImageRenderer renderer, string title = "")
        {
            Processor = processor;
            ImageRenderer = renderer;
            Title = title;
            Info = new PdfInfo(this, title);
            Catalog = new PdfCatalog(this);
        }

        /// <summary>
        /// Measures text and images and lays out text for the pages.
        /// </summary>
        public IDrawingProcessor Processor { get; }

        /// <summary>
        /// Renders bitmaps: images that are not JPEG and hatch fills become JPEG through it.
        /// </summary>
        public IImageRenderer ImageRenderer { get; }

        public string Title { get; }

        /// <summary>
        /// Deflates the content streams when set.
        /// </summary>
        public bool Compressed { get; set; }

        /// <summary>
        /// Units per inch of the drawing; a page of this many units is one inch (72 points) wide.
        /// </summary>
        public double Dpi { get; set; } = 96;

        public PdfInfo Info { get; }

        public PdfCatalog Catalog { get; }

        /// <summary>
        /// All objects of the file; the object number of each is its index plus one.
        /// </summary>
        public List<PdfObject> PdfObjects { get; } = new List<PdfObject>();

        /// <summary>
        /// Fonts shared by all pages, by their GetFontName.
        /// </summary>
        public Dictionary<string, PdfFont> Fonts { get; } = new Dictionary<string, PdfFont>();

        public int AddObject(PdfObject pdfObject)
        {
            PdfObjects.Add(pdfObject);
            return PdfObjects.Count;
        }

        /// <summary>
        /// Adds a page of the given size in drawing units and returns the context to draw it.
        /// </summary>
        public PdfDrawingContext NewPage(Vector2D size)
        {
            var page = new PdfPage(this, size, Dpi, Catalog.Pages);
            return page.Context;
        }

        public void WriteToStream(Stream stream)
        {
            var writer = new StreamWriter(stream) { NewLine = "\n" };
            writer.WriteLine("%PDF-1.4");
            // Marks the file as binary for transfer programs.
            writer.Flush();
            stream.Write(new byte[] { (byte)'%', 0xE2, 0xE3, 0xCF, 0xD3, (byte)'\n' }, 0, 6);
            for (int i = 0; i < PdfObjects.Count; i++)
            {
                PdfObjects[i].Write(writer);
            }
            writer.Flush();
            var startxref = writer.BaseStream.Position;
            writer.WriteLine("xref");
            writer.WriteLine("0 " + (PdfObjects.Count + 1).ToString());
            // Each entry is 20 bytes: ten digits, space, five digits, space, type, and a two
            // character end of line.
            writer.WriteLine("0000000000 65535 f\r");
            for (int i = 1; i <= PdfObjects.Count; i++)
            {
                writer.WriteLine(xrefs[i].ToString().PadLeft(10, '0') + " 00000 n\r");
            }
            writer.WriteLine("trailer");
            writer.WriteLine($"<< /Size {PdfObjects.Count + 1} /Root {Catalog.Num} 0 R /Info {Info.Num} 0 R >>");
            writer.WriteLine("startxref");
            writer.WriteLine(startxref.ToString());
            writer.WriteLine("%%EOF");
            writer.Flush();
        }

        internal void SetXRef(StreamWriter writer, int num)
        {
            // Flushes so that BaseStream.Position counts every character written so far.
            writer.Flush();
            xrefs[num] = writer.BaseStream.Position;
        }

        /// <summary>
        /// Converts a size in units of dpi per inch to points, e.g. 960 at 96 dpi to 720.
        /// </summary>
        public static Vector2D To72(Vector2D size, double dpi)
        {
            return new Vector2D(size.X * 72 / dpi, size.Y * 72 / dpi);
        }

        /// <summary>
        /// Rounds to 3 decimals with "." as separator, as PDF syntax requires.
        /// </summary>
        public static string FormatDouble(double x)
        {
            var result = Math.Round(x, 3).ToString("0.###", CultureInfo.InvariantCulture);
            return result == "-0" ? "0" : result;
        }

        public static string FormatVector(Vector2D vector)
        {
            return FormatDouble(vector.X) + " " + FormatDouble(vector.Y);
        }
    }
}
