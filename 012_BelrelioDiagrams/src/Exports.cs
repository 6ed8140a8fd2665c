/*
 * Exports diagram content to streams. SVG and VDX are written as XML by a drawing context that
 * draws a single page. PDF is built by rasterizing every page of the document to JPEG through an
 * IRenderImage and placing each image on its own PdfFile page. The PDF path updates each page's
 * layout before rendering it, then passes every element of that page to AddPdfHyperlink.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;
using Belrelio.Pdf;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using Belrelio;
using Belrelio.Drawing.Connections;
using System.Linq;
using Belrelio.Diagrams.Visio;

namespace Belrelio.Diagrams
{
	public partial class Exports
	{
		public static void RenderSvg(Document document, Page page, Stream stream, ITextMeasure textMeasure)
		{
			XmlWriterSettings xmlSettings = new XmlWriterSettings();
			xmlSettings.Indent = true;

			XmlWriter xml = XmlWriter.Create(stream, xmlSettings);
			xml.WriteStartDocument();
			string width = SvgDrawingContext.GetFormatDouble(page.Size.X);
			string height = SvgDrawingContext.GetFormatDouble(page.Size.Y);
			// The root element sits in the SVG namespace. The same width and height strings also
			// form the viewBox, so one user unit equals one page unit.
			xml.WriteStartElement("svg", @"http://www.w3.org/2000/svg");
			xml.WriteAttributeString("version", "1.1");
			xml.WriteAttributeString("baseProfile", "full");
			xml.WriteAttributeString("xmlns", "xlink", null, @"http://www.w3.org/1999/xlink");
			xml.WriteAttributeString("xmlns", "ev", null, @"http://www.w3.org/2001/xml-events");
			xml.WriteAttributeString("width", width);
			xml.WriteAttributeString("height", height);
			xml.WriteAttributeString("viewBox", string.Format("0 0 {0} {1}", width, height));

			// The context writes the page content inside the open svg element, so this call must
			// stay between the start and end of that element.
			SvgDrawingContext context = new SvgDrawingContext(xml, new ImageAnalyzerProvider(), textMeasure, null, new DefaultHyperlinkFormatter(), InpaceImageMode.Svg);
			context.DrawAll(page);

			// Close the svg element before ending the document, and flush before disposing, so
			// that all buffered XML reaches the stream.
			xml.WriteEndElement();
			xml.WriteEndDocument();
			xml.Flush();
			xml.Dispose();
		}

		public static void RenderVdx(Document document, Page page, Stream stream, ITextMeasure textMeasure)
		{
			XmlWriterSettings xmlSettings = new XmlWriterSettings() { Indent = true };

			using (XmlWriter xml = XmlWriter.Create(stream, xmlSettings))
			{
                // The converter receives the page height and a factor equal to a constant divided
                // by page width; for a page 800 wide that factor is about 0.0103.
                IVdxExportGeometryConverter vdxGeomertyConverter = new VdxExportGeometryConverter(page.Size.Y, 8.26771653543307 / page.Size.X);                                                 
                VdxDrawingContext vdxDrawingContext = new VdxDrawingContext(xml, new ImageAnalyzerProvider(), textMeasure, vdxGeomertyConverter);
                VdxExporter.ExportDocument(xml, vdxDrawingContext, page);
			}
		}
		public static async Task RenderPdf(Document document, Stream stream, int maxBitmapSize, IRenderImage renderImage)
		{
			PdfFile pdfFile = new PdfFile("");

			foreach (Page page in document.Pages)
			{
				page.LayoutManager.Update();
				MemoryStream jpegStream = new MemoryStream();
				double dpi = 300;


				// Example: with maxBitmapSize 2000 and an 800x600 page, maxScale is min(2.5, 3.33)
				// = 2.5. That caps the 300/96 = 3.125 scale at 2.5, so dpi becomes 240 and the
				// bitmap is 2000x1500.
				double maxScale = Math.Min(maxBitmapSize / page.Size.X, maxBitmapSize / page.Size.Y);
				double scaleAt96 = Math.Min(dpi / 96, maxScale);
				dpi = 96 * scaleAt96;

				int width = (int)(page.Size.X * scaleAt96);
				int height = (int)(page.Size.Y * scaleAt96);

				await renderImage.RenderImage(page,
					jpegStream, DrawingExportFormat.Jpeg, dpi, scaleAt96, width, height, false);


				// The page keeps its own size in page units, and the dpi tells the PDF how the
				// JPEG pixels map onto it.
				pdfFile.NewPage(jpegStream, page.Size.X, page.Size.Y, dpi);

				foreach (Element element in page.Elements)
				{
					AddPdfHyperlink(element, pdfFile);
				}
			}

			// Nothing reaches the output stream until every page has been rendered and added.
			pdfFile.WriteToStream(stream);
		}
	}
}
