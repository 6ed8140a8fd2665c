/*
 * Writes the document as one HTML page that draws with SVG and animates through the AnimeJS
 * renderer. Export(IFile) opens a write stream on the file and delegates to Export(Stream). That
 * method builds a render container from Document and has SvgAndAnimeJSRenderer write markup into a
 * ScriptBuilder. It then writes the builder's text to the stream in one piece. All of this work
 * runs synchronously, and the returned task is already complete. The setting properties raise
 * change notifications through SetProperty.
 */
namespace Belrelio.Animations.UI
{
    using Belrelio.Animations.Render;
    using Belrelio.Drawing;
    using System;
    using System.IO;
    using System.Threading.Tasks;

    public class HTMLAnimeJSExportFilter : ExportFilterBase
    {
        /// <summary>
        /// Off by default; it is copied onto the renderer at export time.
        /// </summary>
        private bool autoScale = false;
        private ResourcePlacement belrelioScriptPlacement;
        private ResourcePlacement animationScriptPlacement;
        /// <summary>
        /// The GSAP script defaults to CDN placement, while the other placements start at the
        /// enum's default value.
        /// </summary>
        private ResourcePlacement gsapScriptPlacement = ResourcePlacement.CDN;
        private ResourcePlacement imagesPlacement;
      

        public bool AutoScale
        {
            get
            {
                return this.autoScale;
            }
            set
            {
                this.SetProperty(ref this.autoScale, value, "AutoScale");
            }
        }

        public ResourcePlacement BelrelioScriptPlacement
        {
            get
            {
                return this.belrelioScriptPlacement;
            }
            set
            {
                this.SetProperty(ref this.belrelioScriptPlacement, value, "BelrelioScriptPlacement");
            }
        }

        public ResourcePlacement AnimationScriptPlacement
        {
            get
            {
                return this.animationScriptPlacement;
            }
            set
            {
                this.SetProperty(ref this.animationScriptPlacement, value, "AnimationScriptPlacement");
            }
        }

        public ResourcePlacement GSAPScriptPlacement
        {
            get
            {
                return this.gsapScriptPlacement;
            }
            set
            {
                this.SetProperty(ref this.gsapScriptPlacement, value, "GSAPScriptPlacement");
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
                return "HTML 5 : SVG + AnimeJS (Experimental)";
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
            // The drawing processor is resolved from the container once for the context and again
            // for building the render copy.
            var context = new HtmlRenderContext(this.Container.Resolve<global::Belrelio.Drawing.IDrawingProcessor>());
            var scriptBuilder = new ScriptBuilder();
            var htmlRender = new SvgAndAnimeJSRenderer() 
            {
                InsertWatermark = this.InsertWatermark, 
                AutoScale = this.AutoScale, 
            };
            // The renderer works on this container, which is built from Document with the
            // serialization service, not on Document directly.
            var container = RenderUtilities.CreateCopyForRender(this.Document, this.Container.Resolve<SerializationService>(), this.Container.Resolve<global::Belrelio.Drawing.IDrawingProcessor>());

            htmlRender.Render(container, "Animation", context, scriptBuilder);

            // Disposing the StreamWriter flushes the text and also closes the passed stream. The
            // stream cannot be written to afterward, and the caller's own using in Export(IFile)
            // then disposes it a second time.
            using (var writer = new StreamWriter(stream))
            {
                writer.Write(scriptBuilder.Builder.ToString());
            }

            // Returns a completed task because nothing in this method awaits.
            return Task.FromResult(0);
        }
    }
}
