/*
 * Writes a PDF link annotation dictionary for a rectangle on the page. When Url is set it emits a
 * URI action. Otherwise it emits a GoTo action, whose destination comes from SetLinkContent; that
 * must be called before writing. The link has a zero-width border and a blue colour entry.
 */
using System;
using System.IO;

namespace Belrelio.Drawing.Pdf
{
    public class PdfAnnotation : PdfObject
    {
        public PdfAnnotation(PdfFile file, Rectangle2D bounds, string url) : base(file)
        {
            Bounds = bounds;
            Url = url;
        }

        public PdfAnnotation(PdfFile file, Rectangle2D bounds) : base(file)
        {
            Bounds = bounds;
        }

        public Rectangle2D Bounds { get; private set; }

        public string? Url { get; private set; }


        private string linkContent;

        /// <summary>
        /// Содержимое ссылки
        /// </summary>
        /// <param name="pageNum"></param>
        /// <param name="position"></param>
        public void SetLinkContent(int pageNum, Vector2D position)
        {
            // Builds a destination array: an indirect reference to object pageNum, then /XYZ with
            // left and top from position, then zoom 0, which keeps the viewer's current zoom.
            linkContent = $"[{pageNum} 0 R /XYZ {PdfFile.FormatVector(position)} 0]";
        }

        /// <summary>
        /// Записать описание объекта
        /// </summary>
        /// <param name="writer"></param>
        protected override void WriteBody(StreamWriter writer)
        {
            if (Url != null)
            {
                // If Url cannot be parsed, the constructor throws and this empty builder is kept,
                // so a link dictionary is still written.
                var uri = new UriBuilder();
                try
                {
                    uri = new UriBuilder(Url);
                }
                catch { }

                // Backslashes are escaped first, so the backslashes added for parentheses are not
                // doubled again. These three characters need escaping inside a PDF literal string.
                writer.WriteLine($"/Subtype/Link/Rect[{PdfFile.FormatVector(Bounds.Location)} {PdfFile.FormatVector(Bounds.BottomRight)}]/A<</S/URI/URI({uri.Uri.ToString().Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")})>>/Border[0 0 0]/C[0 0 1]");
            }
            else
            {
                writer.WriteLine($"/Subtype/Link/Rect[{PdfFile.FormatVector(Bounds.Location)} {PdfFile.FormatVector(Bounds.BottomRight)}]/A<</S/GoTo/D {linkContent}>>/Border[0 0 0]/C[0 0 1]");
            }
        }
    }
}
