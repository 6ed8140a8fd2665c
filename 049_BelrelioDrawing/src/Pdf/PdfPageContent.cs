/*
 * Holds a page's content stream. Drawing operators are written into Content, and WriteBody adds no
 * dictionary entries, so only /Length and the stream are written. GetFontForText keeps one PdfFont
 * per font name for the whole file and adds it to the page's font resources.
 */
using System.IO;

namespace Belrelio.Drawing.Pdf
{
    public class PdfPageContent : PdfObject
    {
        public PdfPageContent(PdfPage page) : base(page.PdfFile)
        {
            Page = page;
        }

        public PdfPage Page { get; }

        protected override void WriteBody(StreamWriter writer)
        {
        }

        public PdfFont GetFontForText(Font font, string text)
        {
            var fontName = PdfFont.GetFontName(font);
            // Fonts are keyed by name, so two Font values with the same name share one object.
            if (!PdfFile.Fonts.ContainsKey(fontName))
            {
                PdfFile.Fonts.Add(fontName, new PdfFont(PdfFile, font));
            }
            var resFont = PdfFile.Fonts[fontName];
            // A font is listed on every page that requests it.
            Page.Fonts.Add(resFont);
            // Each text drawn with the font is passed to the shared font object.
            resFont.AddText(text);
            return resFont;
        }
    }
}
