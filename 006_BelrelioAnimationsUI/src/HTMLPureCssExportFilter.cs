/*
 * Writes the document as one HTML page drawn in SVG and animated with CSS only, through
 * PureCssHtmlRenderer. Export(IFile) opens a write stream and delegates to Export(Stream). That
 * method renders a container built from Document into a ScriptBuilder and writes the result out
 * synchronously.
 */
namespace Belrelio.Animations.UI
{
    using Belrelio.Animations.Render;
    using Belrelio.Drawing;
	using System;
	using System.IO;
	using System.Threading.Tasks;

	public class HTMLPureCssExportFilter : ExportFilterBase
	{
        private bool autoScale = false;
        private ResourcePlacement imagesPlacement;

        public bool AutoScale
        {
            get { return this.autoScale; }
            set
            {
                this.SetProperty(ref this.autoScale, value, "AutoScale");
            }
        }

        public ResourcePlacement ImagesPlacement
        {
            get
            {
                return this.imagesPlacement;
            }
            set
            {
                this.SetProperty(ref this.imagesPlacement, value, "ImagesPlacement");
            }
        }

        public override string FileExtension
		{
			get 
			{
				return "html";
			}
		}

		public override string DisplayName
		{
			get 
			{
				return "HTML 5 (SVG + pure CSS)";
			}
		}

        public override async Task Export(IFile file)
        {
            using (var stream = await file.OpenStreamForWriteAsync())
            {
                await Export(stream);
            }
        }

        public override Task Export(Stream stream)
        {
            var context = new HtmlRenderContext(this.Container.Resolve<global::Belrelio.Drawing.IDrawingProcessor>());
            var scriptBuilder = new ScriptBuilder();
            // Watermark and scaling settings are copied onto a fresh renderer for each export.
            var htmlRender = new PureCssHtmlRenderer();
            htmlRender.InsertWatermark = InsertWatermark;
            htmlRender.AutoScale = AutoScale;

            // The renderer receives a container built from Document through the serialization
            // service, not Document itself.
            var container = RenderUtilities.CreateCopyForRender(this.Document, this.Container.Resolve<SerializationService>(), this.Container.Resolve<global::Belrelio.Drawing.IDrawingProcessor>());

            htmlRender.Render(container, "Animation", context, scriptBuilder);

            // Disposing the writer flushes all markup and closes the passed stream.
            using (var writer = new StreamWriter(stream))
            {
                writer.Write(scriptBuilder.Builder.ToString());
            }

            // The work above is synchronous, so a completed task is returned.
            return Task.FromResult(0);
        }
    }
}
