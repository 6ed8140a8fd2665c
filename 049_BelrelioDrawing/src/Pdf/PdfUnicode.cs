/*
 * Writes a ToUnicode CMap stream for a font. It maps two-byte codes in 0000–FFFF to Unicode, and
 * the mapping lines and their count come from the PdfFont.
 */
using System.IO;

namespace Belrelio.Drawing.Pdf
{
    public class PdfUnicode : PdfObject
    {
        public PdfUnicode(PdfFile file, PdfFont font) : base(file)
        {
            Font = font;
        }

        public PdfFont Font { get; }

        protected override void WriteBody(StreamWriter writer)
        {
            // Written into Content rather than the dictionary, so PdfObject.Write emits it as the
            // stream with its /Length.
            Content.WriteLine("/CIDInit /ProcSet findresource begin 12 dict begin begincmap /CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0>> def /CMapName /Adobe-Identity-UCS def /CMapType 2 def\r\n1 begincodespacerange <0000> <FFFF> endcodespacerange\r\n" +
                $"{this.Font.CharCount} beginbfchar\r\n" + Font.ToUnicode() + "endbfchar endcmap CMapName currentdict /CMap defineresource pop end end");
        }
    }
}
