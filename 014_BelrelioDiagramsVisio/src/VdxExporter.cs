/*
 * Writes a complete VDX document for one page: the root element and namespaces, document settings,
 * face names, an empty Masters section, then the page. The page holds its sheet with two layers,
 * the shapes drawn by VdxDrawingContext and the connects between them. Shapes are written before
 * Connects because MakeAllConnects looks up IDs recorded while drawing the shapes.
 */
using System;
using System.Xml;

namespace Belrelio.Diagrams.Visio {
	public class VdxExporter {
		private VdxWriter writer;
		private VdxDrawingContext context;
		private Page page;
		private int currentPageNumber;

		/// <summary>
		/// Builds a throwaway exporter around a new VdxWriter for the given XmlWriter and runs one
		/// export with it.
		/// </summary>
		public static void ExportDocument(XmlWriter writer, VdxDrawingContext context, Page page) {
			var exporter = new VdxExporter {
				writer = new VdxWriter(writer),
				context = context,
				page = page
			};
			exporter.ExportDocument();
		}

		public void ExportDocument() {
			writer.Xml.WriteStartDocument();
			// The element order below fixes the section order in the output.
			writer.Xml.WriteStartElement("VisioDocument", "http://schemas.microsoft.com/visio/2003/core");
			writer.Xml.WriteAttributeString("xmlns", "vx", null, "http://schemas.microsoft.com/visio/2006/extension");
			writer.Xml.WriteAttributeString("xml", "space", null, "preserve");
			writer.Xml.WriteAttributeString("buildnum", "6676");
			writer.WriteAttribute("version", "12.0");

			ExportSettings();
			ExportFaceNames();
			ExportMasters();
			ExportPages();

			writer.Xml.WriteEndElement();
			writer.Xml.WriteEndDocument();
		}

		private void ExportFaceNames() {
			using (writer.Container("FaceNames")) {
				// Writes one FaceName per entry of VisioFaceName.Collection, the same table that
				// OwnDrawText uses to resolve fonts.
				foreach (var faceName in VisioFaceName.Collection) {
					using (writer.Container("FaceName")) {
						writer.WriteAttribute("CharSets", faceName.CharSets);
						writer.WriteAttribute("Flags", faceName.Flags);
						writer.WriteAttribute("ID", faceName.ID);
						writer.WriteAttribute("Name", faceName.Name);
						writer.WriteAttribute("Panos", faceName.Panos);
						writer.WriteAttribute("UnicodeRanges", faceName.UnicodeRanges);
					}
				}
			}
		}

		private void ExportSettings() {
			using (writer.Container("DocumentSettings")) {
				writer.WriteElement("GlueSettings", 9);
				writer.WriteElement("SnapSettings", 295);
				writer.WriteElement("SnapExtensions", 34);
				writer.WriteElement("DynamicGridEnabled", 1);
				writer.WriteElement("ProtectStyles", 0);
				writer.WriteElement("ProtectShapes", 0);
				writer.WriteElement("ProtectMasters", 0);
				writer.WriteElement("ProtectBkgnds", 0);
			}
		}

		private void ExportMasters() {
			using (writer.Container("Masters")) {
			}
		}

		private void ExportPages() {
			using (writer.Container("Pages")) {
				ExportPage();
			}
		}

		private void ExportPage() {
			using (writer.Container("Page")) {
				// The first page gets ID 0; the counter advances per exported page.
				writer.WriteAttribute("ID", currentPageNumber++);
				writer.WriteAttribute("NameU", page.Name);
				ExportPageSheet();
				using (writer.Container("Shapes")) {
					context.DrawAllShapes(page);
				}
				using (writer.Container("Connects")) {
					context.MakeAllConnects(page);
				}
			}
		}

		private void ExportPageSheet() {
			using (writer.Container("PageSheet")) {
				using (writer.Container("PageProps")) {
					// Page size is converted through the context's converter, so the same scale
					// applies to page and shapes.
					writer.WriteElement("PageWidth", context.ConvertWidth(page.Bounds.Width), "MM");
					writer.WriteElement("PageHeight", context.ConvertHeight(page.Bounds.Height), "MM");
					writer.WriteElement("PageScale", context.ConvertWidth(1));
					writer.WriteElement("DrawingScale", context.ConvertWidth(1));
				}
				using (writer.Container("PageLayout")) {
					writer.WriteElement("ResizePage", 0);
					writer.WriteElement("EnableGrid", 0);
					writer.WriteElement("DynamicsOff", 0);
					writer.WriteElement("PlaceStyle", 1);
					writer.WriteElement("RouteStyle", 5);
					writer.WriteElement("PlaceDepth", 1);
					writer.WriteElement("PlowCode", 0);
				}
				// Layer 0 is the one group shapes join and layer 1 the one connectors join.
				using (writer.ContainerIx("Layer", 0)) {
					WriteLayer("FlowChart");
				}
				using (writer.ContainerIx("Layer", 1)) {
					WriteLayer("Connector");
				}
			}
		}

		private void WriteLayer(string name) {
			writer.WriteElement("Name", name);
			writer.WriteElement("Color", 255);
			writer.WriteElement("Status", 0);
			writer.WriteElement("Visible", 1);
			writer.WriteElement("Print", 1);
			writer.WriteElement("Active", 0);
			writer.WriteElement("Lock", 0);
			writer.WriteElement("Snap", 1);
			writer.WriteElement("Glue", 1);
			writer.WriteElement("NameUniv", name);
			writer.WriteElement("ColorTrans", 0);
		}

	}

}
