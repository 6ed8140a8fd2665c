/*
 * Exports the diagram to PNG, JPEG, SVG, PDF or VDX after a licence and purchase flow. Export may
 * try a purchase or repeat a billing dialog, and then calls ExportNoBilling. ExportNoBilling lets
 * the user pick a file, writes it with the writer for the chosen format, logs an analytics event
 * and closes the form with Ok. The Licensed, CanExport, ShowBuyProDialog, ShowWaitDialog,
 * BillingKey and ProductSku flags live in the shared IApplicationConstants from the container, and
 * a successful purchase sets Licensed and CanExport there. Raster and PDF output scale page units,
 * taken as 96 per inch, by dpi/96.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Belrelio.Core;
using Belrelio.Diagrams;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;
using Belrelio.Drawing.Svg;

namespace Belrelio.Diagrams.UI
{
	public partial class ExportForm : ChildForm
	{
		public ExportForm(Form parent, DesignerModel designerModel)
			: base(parent)
		{
			DesignerModel = designerModel;
			// The export settings (format, DPI, pixel size, transparency) are held in this model
			// and read by ExportNoBilling.
			ExportModel = new ExportModel(designerModel.Container, designerModel);
			ActionBarVisible = true;
			Title = designerModel.DocumentModel.LS["Export_ExportHeader"];
		}

		protected override int GetFormLayoutResourceId()
		{
			return Resource.Layout.ExportForm;
		}

		public override void OnActivityCreate(Bundle savedInstanceState)
		{
			base.OnActivityCreate(savedInstanceState);
		}

		public DesignerModel DesignerModel { get; private set; }
		public ExportModel ExportModel { get; private set; }
		/// <summary>
		/// Shows each export format in the picker list by its DisplayName, in black text 15 dp
		/// high.
		/// </summary>
		public IBindingConverter GetExportFormatAdapterConverter()
		{
			return new ListAdapterConverter<BindItem<DrawingExportFormat>>((e) => e.DisplayName, AndroidConvert.Dp(15), Android.Graphics.Color.Black);
		}

		/// <summary>
		/// The file pickers start from this folder: the external storage root joined with the
		/// RootFolder constant.
		/// </summary>
		string HomeFolder
		{
			get
			{
				return Android.OS.Environment.ExternalStorageDirectory + "/" + (string)GetAppConts("RootFolder");
			}
		}

		/// <summary>
		/// When CanExport is false, nothing is written and the form just closes. When a picker is
		/// cancelled, exportType stays empty, but the analytics event is still sent and Ok is still
		/// awaited.
		/// </summary>
		protected async Task ExportNoBilling()
		{
			string expDiagramTo = DesignerModel.DocumentModel.LS["Export_ExportDiagramTo"];
			if ((bool)DesignerModel.Container.Resolve<IApplicationConstants>()["CanExport"])
			{
				string exportType = "";
				// The trailing asterisks are trimmed before the extension is dropped, so
				// "Flow.vdx**" becomes "Flow".
				string fileName = System.IO.Path.GetFileNameWithoutExtension(DesignerModel.DocumentModel.DocumentName.TrimEnd('*'));
				switch (ExportModel.ExportFormat.Value)
				{
					case DrawingExportFormat.Png:
						{
							using (FilePickerForm filePicker = new FilePickerForm(this, HomeFolder, true))
							{
								filePicker.Title = expDiagramTo;
								filePicker.FileExtensions = new string[] { "png" };
								filePicker.FileName = fileName;
								// The Parent cast needs the owning form to be a DesignerForm, or
								// it throws; the picker then opens at that form's LastPath.
								filePicker.Path = ((DesignerForm)Parent).LastPath;
								if (await filePicker.ShowModal())
								{
									using (Stream s = System.IO.File.Create(filePicker.FullFileName))
									{
										s.SetLength(0);
										// Width and Height are the bitmap's pixel size; the
										// drawing is scaled separately by DPI/96 inside
										// ExportImage.
										ExportImage(DesignerModel.DocumentModel.Page, s, Bitmap.CompressFormat.Png, (int)ExportModel.DPI, ExportModel.Width, ExportModel.Height, ExportModel.TransparentBackground);
										exportType = "png";
									}
								}
							}
							break;
						}
					case DrawingExportFormat.Jpeg:
						using (FilePickerForm filePicker = new FilePickerForm(this, HomeFolder, true))
						{
							filePicker.Title = expDiagramTo;
							filePicker.Extension = "jpg";
							filePicker.FileName = fileName;
							filePicker.Path = ((DesignerForm)Parent).LastPath;
							if (await filePicker.ShowModal())
							{
								using (Stream s = System.IO.File.Create(filePicker.FullFileName))
								{
									ExportImage(DesignerModel.DocumentModel.Page, s, Bitmap.CompressFormat.Jpeg, (int)ExportModel.DPI, ExportModel.Width, ExportModel.Height, ExportModel.TransparentBackground);
								}
								exportType = "jpg";
							}
						}
						break;
					case DrawingExportFormat.Svg:
						using (FilePickerForm filePicker = new FilePickerForm(this, HomeFolder, true))
						{
							filePicker.Title = expDiagramTo;
							filePicker.Extension = "svg";
							filePicker.FileName = fileName;
							filePicker.Path = ((DesignerForm)Parent).LastPath;
							if (await filePicker.ShowModal())
							{
								var m = DesignerModel.DocumentModel;
								using (Stream s = System.IO.File.Create(filePicker.FullFileName))
								{
									// SVG, like PNG, JPEG and VDX, writes only the current page.
									ExportSvg(m.Document, m.Page, s);
								}
								exportType = "svg";
							}
						}
						break;
					case DrawingExportFormat.Pdf:
						using (FilePickerForm filePicker = new FilePickerForm(this, HomeFolder, true))
						{
							filePicker.Title = expDiagramTo;
							filePicker.Extension = "pdf";
							filePicker.FileName = fileName;
							filePicker.Path = ((DesignerForm)Parent).LastPath;
							if (await filePicker.ShowModal())
							{
								var m = DesignerModel.DocumentModel;
								using (Stream s = System.IO.File.Create(filePicker.FullFileName))
								{
									// PDF is the only format here that writes every page of the
									// document.
									ExportPdf(m.Document, s, (int)ExportModel.DPI);
								}
								exportType = "pdf";
							}
						}
						break;

					case DrawingExportFormat.Vdx:
						using (FilePickerForm filePicker = new FilePickerForm(this, HomeFolder, true))
						{
							filePicker.Title = expDiagramTo;
							filePicker.Path = ((DesignerForm)Parent).LastPath;
							filePicker.Extension = "vdx";
							filePicker.FileName = fileName;
							if (await filePicker.ShowModal())
							{
								var m = DesignerModel.DocumentModel;
								using (Stream s = System.IO.File.Create(filePicker.FullFileName))
								{
									ExportVdx(m, m.Page, s);
								}
								exportType = "vdx";
							}
						}
						break;

				}

				// The event carries the document type's class name and the chosen extension, which
				// is empty if the user cancelled.
				AnalyticsService.Current.TrackEvent("Export", DesignerModel.DocumentModel.Document.DocumentType.GetType().Name, exportType);

				await Ok();
			}
			else
			{
				await Ok();
			}
		}

		/// <summary>
		/// Callers cast the result straight away, so each stored constant must have the type its
		/// caller expects.
		/// </summary>
		public object GetAppConts(string name)
		{
			return DesignerModel.Container.Resolve<IApplicationConstants>()[name];
		}

		/// <summary>
		/// Returns the purchase result on Yes and false on No. It returns true when the dialog ends
		/// any other way, such as Cancel.
		/// </summary>
		private async Task<bool> ShowBillingDialog()
		{
			using (CustomDialog d = new CustomDialog(
							   (string)GetAppConts("ApplicationFullName"),
							   DesignerModel.LS["License_UpgradeText"],
							   DialogButtons.Yes | DialogButtons.Cancel))
			{
				d.Timeout = 5;
				switch (await d.Show())
				{
					case DialogButtons.Yes:
						{
							// A failed purchase returns false, so the loop in Export shows this
							// dialog again.
							return await Buy();
						}

					case DialogButtons.No:
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Buys the ProductSku item. On success it casts to the concrete ApplicationConstants to
		/// write Licensed and CanExport, so the CanExport check in ExportNoBilling then passes.
		/// </summary>
		private async Task<bool> Buy()
		{
			using (BillingProcessor bill = new BillingProcessor(this))
			{
				bill.BillingKey = (string)DesignerModel.Container.Resolve<IApplicationConstants>()["BillingKey"];
				if (await bill.BuyProduct((string)GetAppConts("ProductSku")))
				{
					((ApplicationConstants)DesignerModel.Container.Resolve<IApplicationConstants>())["Licensed"] = true;
					((ApplicationConstants)DesignerModel.Container.Resolve<IApplicationConstants>())["CanExport"] = true;
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Logs that the offer was shown. Yes logs a second event and opens the store page through
		/// IHyperlinkExecutor; OK closes without action.
		/// </summary>
		private async Task ShowDemoDialog()
		{
			AnalyticsService.Current.TrackEvent("BuyDialogFromExport", DesignerModel.DocumentModel.Document.DocumentType.GetType().Name, ExportModel.ExportFormat.DisplayName);
			using (CustomDialog d = new CustomDialog(
							   (string)GetAppConts("ApplicationName"),
							   DesignerModel.LS["License_ExportDisabled"],
							   DialogButtons.OK | DialogButtons.Yes))
			{
				switch (await d.Show())
				{
					case DialogButtons.Yes:
						// Go to Pro page
						IHyperlinkExecutor hyperlinkExecutor = DesignerModel.Container.Resolve<IHyperlinkExecutor>();
						AnalyticsService.Current.TrackEvent("GotoProFromExport", DesignerModel.DocumentModel.Document.DocumentType.GetType().Name, ExportModel.ExportFormat.DisplayName);
						hyperlinkExecutor.Navigate(new Belrelio.Drawing.Hyperlink() { Url = "https://play.google.com/store/apps/details?id=com.grapholite.diagramspro" });
						break;
				}
			}
		}


		/// <summary>
		/// The first step runs only when the app is unlicensed, ShowBuyProDialog is false and
		/// ProductSku is not empty; it calls BuyProduct with a second argument of true, and success
		/// sets Licensed and CanExport.
		/// </summary>
		public async Task Export()
		{
			if (!(bool)GetAppConts("Licensed") && !(bool)GetAppConts("ShowBuyProDialog"))
			{
				string productSku = (string)GetAppConts("ProductSku");
				if (!string.IsNullOrEmpty(productSku))
				{
					using (BillingProcessor bp = new BillingProcessor(this))
					{
						ApplicationConstants c = (ApplicationConstants)DesignerModel.Container.Resolve<IApplicationConstants>();
						bp.BillingKey = (string)c["BillingKey"];
						if (await bp.BuyProduct(productSku, true))
						{
							c["Licensed"] = true;
							c["CanExport"] = true;
						}
					}
				}
			}

			// The flags are read again here, so a purchase in the block above skips the billing
			// dialog.
			if (!(bool)GetAppConts("Licensed") && !(bool)GetAppConts("ShowBuyProDialog") && ((bool)GetAppConts("ShowWaitDialog")))
			{
				// The loop repeats until ShowBillingDialog returns true: after a successful
				// purchase, or when the dialog is closed by Cancel or otherwise.
				while (!await ShowBillingDialog())
				{
				}
			}
			await ExportNoBilling();
		}

		private void ExportVdx(DocumentModel model, Page page, Stream stream)
		{
			System.Xml.XmlWriterSettings xs = new System.Xml.XmlWriterSettings() { Indent = true };
			using (System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(stream, xs))
			{
				double a4WidthInInches = 8.26771653543307D;
				// The scale maps the page width onto an A4 width. For example, a page 800 units
				// wide gives 8.2677 / 800 ≈ 0.01033.
				VdxExportGeometryConverter converter = new VdxExportGeometryConverter(page.Size.Y, a4WidthInInches / page.Size.X);
				VdxDrawingContext vdxdc = new VdxDrawingContext(xw, new ImageAnalyzerProvider(), new Drawing.DrawingContext(), converter);
				VdxExporter.ExportDocument(xw, vdxdc, page);
			}
		}


		private void ExportPdf(Document document, Stream stream, int dpi)
		{
			// Android's PdfDocument exists from KitKat on; older devices go through ExportPdfAsImages,
			// which embeds a JPEG image of each page.
			if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
			{
				ExportPdfWithPdfDocument(document, stream, dpi);
			}
			else
			{
				ExportPdfAsImages(document, stream, dpi);
			}
		}

		private void ExportPdfWithPdfDocument(Document document, Stream stream, int dpi)
		{
			// create a new document
			using (Android.Graphics.Pdf.PdfDocument d = new Android.Graphics.Pdf.PdfDocument())
			{
				// For example, 300 dpi gives f = 3.125, so an 800 by 600 page becomes a 2500 by
				// 1875 PDF page. The canvas is scaled by the same f so the diagram, drawn in page
				// units, fills it.
				double f = dpi / 96.0D;
				for (int i = 0; i < document.Pages.Count; i++)
				{
					Page p = document.Pages[i];
					// The page layout is refreshed before its size is read and before it is drawn.
					p.LayoutManager.Update();
					int w = (int)(p.Size.X * f);
					int h = (int)(p.Size.Y * f);
					// crate a page description
					Android.Graphics.Pdf.PdfDocument.PageInfo pageInfo =
									new Android.Graphics.Pdf.PdfDocument.PageInfo.Builder(w, h, i).Create();
					// start a page
					Android.Graphics.Pdf.PdfDocument.Page page = d.StartPage(pageInfo);
					page.Canvas.Scale((float)f, (float)f);
					using (DrawingContext dc = new DrawingContext(page.Canvas))
					{
						DiagramProjector.Instance.Draw(p, dc);
					}
					d.FinishPage(page);
				}
				// write the document content
				d.WriteTo(stream);
			}
		}


		/// <summary>
		/// Used below KitKat. Each page is rendered to a JPEG in memory at the given dpi, added as
		/// a PDF page sized in page units, and then each of its elements is passed to AddLink.
		/// </summary>
		private void ExportPdfAsImages(Document document, Stream stream, int dpi)
		{
			Pdf.PdfFile pdf = new Pdf.PdfFile("");
			foreach (Page p in document.Pages)
			{
				p.LayoutManager.Update();
				MemoryStream ms = new MemoryStream();
				double f = dpi / 96.0D;
				int w = (int)(p.Size.X * f);
				int h = (int)(p.Size.Y * f);
				// No background flag is passed, so ExportImage fills each page with opaque white.
				ExportImage(p, ms, Bitmap.CompressFormat.Jpeg, dpi, w, h);
				pdf.NewPage(ms, p.Size.X, p.Size.Y, dpi);
				foreach (Element es in p.Elements)
				{
					AddLink(es, pdf);
				}
			}
			pdf.WriteToStream(stream);
		}

		private void ExportPdfOld(Document document, Stream stream, int dpi)
		{
			Pdf.PdfFile pdf = new Pdf.PdfFile("");
			foreach (Page p in document.Pages)
			{
				p.LayoutManager.Update();
				MemoryStream ms = new MemoryStream();
				double f = dpi / 96.0D;
				int w = (int)(p.Size.X * f);
				int h = (int)(p.Size.Y * f);
				ExportImage(p, ms, Bitmap.CompressFormat.Jpeg, dpi, w, h);
				pdf.NewPage(ms, p.Size.X, p.Size.Y, dpi);
				foreach (Element es in p.Elements)
				{
					AddLink(es, pdf);
				}
			}
			pdf.WriteToStream(stream);
		}

		private void ExportSvg(Document document, Page page, Stream stream)
		{
			// Renders one page to SVG, with text written as text.
			Drawing.Svg.SvgDrawingContext.RenderSvg(page, stream, DesignerModel.Container.Resolve<IDrawingProcessor>(), new DrawingContext(), DiagramProjector.Instance, TextDrawingMode.DrawText);
		}

		/// <summary>
		/// Creates a width by height ARGB bitmap tagged with the dpi and scales the canvas by
		/// dpi/96. At 192 dpi the scale is 2, so a 400-unit page needs 800 pixels; anything beyond
		/// the bitmap's size is cropped.
		/// </summary>
		public void ExportImage(Page page, Stream stream, Bitmap.CompressFormat format, int dpi, int width, int height, bool isTransparentBackground = false)
		{
			using (Bitmap bmp = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888))
			{
				bmp.Density = dpi;
				float f = (float)(dpi / 96.0);
				using (Canvas g = new Canvas(bmp))
				{
					// Without the white fill, every pixel stays fully transparent wherever the
					// diagram draws nothing.
					if (!isTransparentBackground)
					{
						g.DrawColor(Android.Graphics.Color.White);
					}
					g.Scale(f, f);
					using (DrawingContext dc = new DrawingContext(g))
					{
						DiagramProjector.Instance.Draw(page, dc);
					}

					// Truncating first means a reused stream, such as a pooled MemoryStream, holds
					// only this image; compression uses quality 100.
					stream.SetLength(0);
					bmp.Compress(format, 100, stream);
				}
			}
		}
	}
}
