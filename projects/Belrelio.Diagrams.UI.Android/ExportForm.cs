using Belrelio.Pdf;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// The other half of ExportForm: the link that an element's hyperlink gives the PDF page just
	/// added, as the PDF export filter adds it.
	/// </summary>
	public partial class ExportForm
	{
		private void AddLink(Element element, PdfFile pdf)
		{
			PdfExportFilter.AddPdfHyperlink(element, pdf);
		}
	}
}
