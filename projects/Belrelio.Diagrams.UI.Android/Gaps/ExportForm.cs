using Belrelio.Pdf;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// The other half of ExportForm: the link that an element's hyperlink gives the PDF page just
	/// added, over the element's bounds.
	/// </summary>
	public partial class ExportForm
	{
		private void AddLink(Element element, PdfFile pdf)
		{
			if (element.Hyperlink != null && !string.IsNullOrEmpty(element.Hyperlink.Url))
				pdf.AddLink(element.GetBoundingBox(), element.Hyperlink.Url);
		}
	}
}
