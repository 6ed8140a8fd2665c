using Belrelio.Pdf;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// The other half of 012's PdfExportFilter: the hyperlinks of a page's elements become links of
    /// the PDF page just added, over each element's bounds.
    /// </summary>
    public partial class PdfExportFilter
    {
        internal static void AddPdfHyperlink(Element element, PdfFile pdfFile)
        {
            if (element.Hyperlink != null && !string.IsNullOrEmpty(element.Hyperlink.Url))
                pdfFile.AddLink(element.GetBoundingBox(), element.Hyperlink.Url);
        }
    }
}
