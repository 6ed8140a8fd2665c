using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Belrelio.Drawing.Pdf
{
    /// <summary>
    /// A font resource that refers to one of the standard Type 1 fonts every PDF reader has
    /// (Helvetica, Times, Courier with their bold and italic faces), so no font file is embedded.
    /// Text is written in WinAnsiEncoding; the characters used are recorded by AddText and listed
    /// in the ToUnicode map, so text copied from the document keeps its characters.
    /// </summary>
    public class PdfFont : PdfObject
    {
        /// <summary>
        /// The characters of 0x80 to 0x9F in WinAnsiEncoding; 0x20 to 0x7E and 0xA0 to 0xFF are
        /// the same codes as in Unicode.
        /// </summary>
        private static readonly Dictionary<char, byte> winAnsiHigh = new Dictionary<char, byte>
        {
            { '\u20AC', 0x80 }, { '\u201A', 0x82 }, { '\u0192', 0x83 }, { '\u201E', 0x84 }, { '\u2026', 0x85 },
            { '\u2020', 0x86 }, { '\u2021', 0x87 }, { '\u02C6', 0x88 }, { '\u2030', 0x89 }, { '\u0160', 0x8A },
            { '\u2039', 0x8B }, { '\u0152', 0x8C }, { '\u017D', 0x8E }, { '\u2018', 0x91 }, { '\u2019', 0x92 },
            { '\u201C', 0x93 }, { '\u201D', 0x94 }, { '\u2022', 0x95 }, { '\u2013', 0x96 }, { '\u2014', 0x97 },
            { '\u02DC', 0x98 }, { '\u2122', 0x99 }, { '\u0161', 0x9A }, { '\u203A', 0x9B }, { '\u0153', 0x9C },
            { '\u017E', 0x9E }, { '\u0178', 0x9F },
        };

        /// <summary>
        /// Code to character for every character used so far.
        /// </summary>
        private readonly SortedDictionary<byte, char> usedChars = new SortedDictionary<byte, char>();
        private readonly PdfUnicode unicode;

        public PdfFont(PdfFile file, Font font) : base(file)
        {
            Font = font;
            BaseFont = GetFontName(font);
            unicode = new PdfUnicode(file, this);
        }

        public Font Font { get; }

        /// <summary>
        /// Name of the standard font, e.g. Helvetica-BoldOblique.
        /// </summary>
        public string BaseFont { get; }

        public int CharCount => usedChars.Count;

        /// <summary>
        /// Maps the font family to the standard font of the same kind: monospaced families to
        /// Courier, serif families to Times, all others to Helvetica. Fonts of one name share one
        /// resource in the file.
        /// </summary>
        public static string GetFontName(Font font)
        {
            var family = (font.FontFamily ?? "").ToLowerInvariant();
            string name;
            if (family.Contains("courier") || family.Contains("mono") || family.Contains("consol") || family.Contains("console"))
            {
                name = "Courier";
                return name + Style(font, "Bold", "Oblique", "BoldOblique");
            }
            if (family.Contains("times") || family.Contains("georgia") || family.Contains("cambria") || family.Contains("garamond")
                || family.Contains("palatino") || family.Contains("book") || (family.Contains("serif") && !family.Contains("sans")))
            {
                name = "Times";
                var style = Style(font, "Bold", "Italic", "BoldItalic");
                return name + (style == "" ? "-Roman" : style);
            }
            name = "Helvetica";
            return name + Style(font, "Bold", "Oblique", "BoldOblique");
        }

        private static string Style(Font font, string bold, string italic, string boldItalic)
        {
            if (font.IsBold && font.IsItalic)
                return "-" + boldItalic;
            if (font.IsBold)
                return "-" + bold;
            if (font.IsItalic)
                return "-" + italic;
            return "";
        }

        /// <summary>
        /// Records the characters of the text, so the ToUnicode map lists them.
        /// </summary>
        public void AddText(string text)
        {
            foreach (var c in text)
            {
                byte code;
                if (TryGetCode(c, out code))
                {
                    usedChars[code] = c;
                }
            }
        }

        /// <summary>
        /// The text as a PDF literal string for the Tj operator. Bytes outside printable ASCII are
        /// written as octal escapes, so the content stream stays ASCII; characters WinAnsiEncoding
        /// lacks become '?', and control characters are left out.
        /// </summary>
        public string Encode(string text)
        {
            var sb = new StringBuilder("(");
            foreach (var c in text)
            {
                if (c < ' ')
                    continue;
                byte code;
                if (!TryGetCode(c, out code))
                    code = (byte)'?';
                if (code == '(' || code == ')' || code == '\\')
                    sb.Append('\\').Append((char)code);
                else if (code < 0x80)
                    sb.Append((char)code);
                else
                    sb.Append('\\').Append(System.Convert.ToString(code, 8).PadLeft(3, '0'));
            }
            sb.Append(')');
            return sb.ToString();
        }

        private static bool TryGetCode(char c, out byte code)
        {
            if ((c >= 0x20 && c <= 0x7E) || (c >= 0xA0 && c <= 0xFF))
            {
                code = (byte)c;
                return true;
            }
            return winAnsiHigh.TryGetValue(c, out code);
        }

        /// <summary>
        /// The bfchar lines of the ToUnicode map, one "&lt;code&gt; &lt;unicode&gt;" line for each
        /// character used.
        /// </summary>
        public string ToUnicode()
        {
            return string.Concat(usedChars.Select(p => $"<{p.Key:X4}> <{(int)p.Value:X4}>\r\n"));
        }

        protected override void WriteBody(StreamWriter writer)
        {
            writer.WriteLine($"/Type /Font /Subtype /Type1 /BaseFont /{BaseFont} /Encoding /WinAnsiEncoding /ToUnicode {unicode.Num} 0 R");
        }
    }
}
