/*
 * Declares the file and UI operations the designer calls on its host: opening, saving and closing
 * documents; showing new-document, print and export UI; image, SVG, PDF and VDX export; themes;
 * toolbox categories, group headers and images; pictures; and recent files. Because it extends
 * IRenderImage, every implementation also supplies the rasterizer that Exports.RenderPdf takes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using A = Belrelio;

namespace Belrelio.Diagrams.UI
{
	public interface IDesignerFileService : IRenderImage
	{
		Task OpenDocument();

		Task OpenDocument(string path, bool useAsTemplate, string name);

		Task OpenSampleDocument(string fileName, string name);
		 
		void ShowNewDocumentUI();

		Task ShowPrintUI();

		void ShowExportUI();

		Task SaveDocument(DocumentModel documentModel);

		Task SaveDocumentAs(DocumentModel documentModel);

		Task CloseDocument(DocumentModel documentModel);

		/// <summary>
		/// The dpi here is an int, while IRenderImage.RenderImage takes a double.
		/// </summary>
		Task ExportDocumentAsImage(DocumentModel model,
			DrawingExportFormat format, int dpi, double scale, int width, int height, string caption, string extension, bool isTransparentBackground);

		Task ExportDocumentAsSvg(DocumentModel model);
		
		Task ExportDocumentAsPdf(DocumentModel model);

		Task ExportDocumentAsVdx(DocumentModel model);

		Task<List<RecentGalleryItem>> GetRecentFiles();

		Task OpenTheme(DocumentModel model);

		Task SaveTheme(DocumentModel model);

		Task SaveToolboxCategory(ToolboxCategory category);

		Task LoadToolboxCategory(ToolboxCategory category);

		Task SaveToolboxCustomGroupHeader(ToolboxGroup userDefinedGroup);

		Task LoadToolboxCustomGroupHeader(ToolboxGroup userDefinedGroup);

		Task<ToolboxCategory> ImporToolboxtCategory();

		Task ExportToolboxCategory(ToolboxCategory currentCategory);

		/// <summary>
		/// The implementation reports imported data through the addImage callback, which takes a
		/// byte array and a string.
		/// </summary>
		Task ImportToolboxImages(System.Action<byte[], string> addImage);

        Task InsertPicture();

        Task CapturePicture();
    }
}
