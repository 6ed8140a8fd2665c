/*
 * Builds a PDF 1.4 document in which each page shows one full-page image and may carry link
 * annotations. Pages, images and annotations take object numbers from GetNewNum when they are
 * created; the info, catalog and page-tree numbers are taken only during WriteToStream. Objects
 * are then written in a fixed order, each recording its byte offset through SetXRef, and the
 * cross-reference table and trailer are built from those offsets at the end.
 */
using Belrelio.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Belrelio.Pdf
{

    public class PdfFile
    {
        /// <summary>
        /// Highest object number handed out so far; numbers start at 1 and grow by one, which the
        /// cross-reference table relies on.
        /// </summary>
        private int lastNum;
        private int startxref;
        private int rootNum;
        private int infoNum;
        private List<PdfImage> images = new List<PdfImage>();
        private List<PdfPage> pages = new List<PdfPage>();
        private Dictionary<int, long> xrefs = new Dictionary<int, long>();

        public PdfFile(string title = "")
        {
            this.Title = title;
        }
        public string Title { get; set; }

        public int GetNewNum()
        {
            lastNum++;
            return lastNum;
        }

        public void NewPage(Stream stream, double width, double height, double dpi)
        {
            // The image's pixel size is the page size rescaled from 96 per inch to dpi: width 960
            // at dpi 300 gives 3000 pixels.
            PdfImage image = new PdfImage(this) { ImageStream = stream, Width = width * dpi / 96, Height = height * dpi / 96, Dpi = dpi };
            images.Add(image);
            pages.Add(new PdfPage(this) { Image = image, Width = width, Height = height });
        }

        public void AddLink(Rectangle2D rectangle, string url)
        {
            // Links go to the most recently added page, so NewPage must be called first.
            pages[pages.Count - 1].AddLink(rectangle, url);
        }

        /// <summary>
        /// Converts a length at the given dots per inch to points at 72 per inch: 3000 at 300 dpi
        /// gives 720, and the one-argument form turns 960 at 96 per inch into 720.
        /// </summary>
        public double To72(double dpi, double x)
        {
            return x / dpi * 72;
        }
        public double To72(double x)
        {
            return x / 96 * 72;
        }

        public int PagesNum { get; private set; }

        public void WriteToStream(Stream stream)
        {
            StreamWriter writer = new StreamWriter(stream);
            // A single line feed keeps byte offsets and the 20-byte xref entries independent of
            // the platform's line ending.
            writer.NewLine = "\n";
            writer.WriteLine("%PDF-1.4");
            // The catalog comes first because it allocates PagesNum, which WritePages and each
            // page's /Parent entry need.
            this.WriteCatalog(writer);
            this.WriteAnnots(writer);
            this.WritePages(writer);
            this.WriteImages(writer);
            this.WriteXRef(writer);
            this.WriteTrailer(writer);
            writer.WriteLine("startxref");
            writer.WriteLine(this.startxref.ToString());
            writer.WriteLine("%%EOF");
            writer.Flush();
        }

        private void WriteAnnots(StreamWriter writer)
        {
            foreach (PdfPage page in pages)
            {
                if (page.HasAnnotations)
                {
                    foreach (PdfAnnotation annotation in page.Annotations)
                    {
                        annotation.Write(writer);
                    }
                }
            }
        }

        internal string ConvertString(string source)
        {
            // Backslashes are escaped before parentheses so the backslashes added for parentheses
            // are not doubled: a(b) becomes (a\(b\)).
            return "(" + source.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ")";
        }

        private void WriteCatalog(StreamWriter writer)
        {
            this.infoNum = GetNewNum();
            this.SetXRef(writer, this.infoNum);
            writer.WriteLine(this.infoNum.ToString() + " 0 obj");
            writer.WriteLine("<<");
            writer.WriteLine("/Producer (Grapholite)");
            writer.WriteLine("/Title " + this.ConvertString(this.Title));
            writer.WriteLine(">>");
            writer.WriteLine("endobj");

            this.rootNum = this.GetNewNum();
            this.SetXRef(writer, this.rootNum);
            writer.WriteLine(this.rootNum.ToString() + " 0 obj");
            writer.WriteLine("<<");
            writer.WriteLine("/Type /Catalog");
            // The page-tree number is only reserved here; the Pages object itself is written later
            // by WritePages.
            this.PagesNum = this.GetNewNum();
            writer.WriteLine("/Pages " + this.PagesNum.ToString() + " 0 R");
            writer.WriteLine(">>");
            writer.WriteLine("endobj");
        }

        internal void SetXRef(StreamWriter writer, int num)
        {
            // Flushing makes the base stream position include buffered text; Add throws on a
            // number already recorded, so each object can be written only once.
            writer.Flush();
            this.xrefs.Add(num, writer.BaseStream.Position);
        }

        private void WritePages(StreamWriter writer)
        {
            SetXRef(writer, PagesNum);
            writer.WriteLine(PagesNum.ToString() + " 0 obj");
            writer.WriteLine("<<");
            writer.WriteLine("/Type /Pages");
            writer.WriteLine("/Count " + pages.Count.ToString());
            StringBuilder sb = new StringBuilder();
            foreach (PdfPage page in pages)
            {
                sb.Append(page.Num.ToString() + " 0 R ");
            }
            writer.WriteLine("/Kids [" + sb.ToString() + "]");
            writer.WriteLine(">>");
            writer.WriteLine("endobj");
            foreach (PdfPage page in pages)
            {
                page.Write(writer);
            }
        }

        private void WriteTrailer(StreamWriter writer)
        {
            writer.WriteLine("trailer");
            writer.WriteLine("<<");
            // Size counts the written objects plus the free entry 0.
            writer.WriteLine("/Size " + (this.xrefs.Count + 1).ToString());
            writer.WriteLine("/Root " + this.rootNum.ToString() + " 0 R");
            writer.WriteLine("/Info " + this.infoNum.ToString() + " 0 R");
            writer.WriteLine(">>");
        }

        private void WriteXRef(StreamWriter writer)
        {
            writer.Flush();
            // startxref must hold the offset of the xref keyword, so the writer is flushed first.
            this.startxref = (int)writer.BaseStream.Position;
            writer.Write("xref\n");
            writer.WriteLine("0 " + (this.xrefs.Count + 1).ToString());
            // Each entry ends in a carriage return plus the writer's line feed, giving 20-byte
            // lines; entry 0 heads the free list.
            writer.WriteLine("0000000000 65535 f\r");
            for (int i = 1; i <= this.xrefs.Count; i++)
            {
                // Offsets are zero-padded to ten digits, so 15 becomes 0000000015; every number
                // from 1 to the count must have been written, or the lookup throws.
                writer.WriteLine(this.xrefs[i].ToString().PadLeft(10, '0') + " 00000 n\r");
            }
        }

        private void WriteImages(StreamWriter writer)
        {
            foreach (PdfImage image in images)
            {
                image.Write(writer);
            }
        }

        internal string FormatDouble(double x)
        {
            // Rounds to three decimals with a dot as the separator in every culture: 1.23456 gives
            // 1.235.
            return Math.Round(x, 3).ToString(CultureInfo.InvariantCulture);
        }

        internal string FormatInt(double x)
        {
            // Truncates toward zero: 612.9 gives 612.
            return ((int)x).ToString();
        }
    }
}
