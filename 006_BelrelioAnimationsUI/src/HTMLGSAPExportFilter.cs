    /*
     * Exports the document as one HTML file. Export(IFile) opens a write stream and hands it to
     * Export(Stream). Export(Stream) renders a copy of the document with an SVG and GSAP renderer
     * into a script builder, then writes the built text out. Each option property goes through
     * SetProperty, so views are notified of changes.
     */
    using System.Threading.Tasks;
    using System.IO;
    using Belrelio.Drawing;
    using Belrelio.Animations.Render;
    namespace Belrelio.Animations.UI
    {
        public class HTMLGSAPExportFilter : ExportFilterBase
        {
            private bool autoScale;
            public bool AutoScale
            {
                get { return autoScale; }
                set
                {
                    // SetProperty stores the value in the backing field and raises the change
                    // notification for this property.
                    SetProperty(ref autoScale, value);
                }
            }


        /// <summary>
        /// Starts at CDN, while the other placements start at the enum's default value.
        /// </summary>
        private ResourcePlacement gsapScriptPlacement = ResourcePlacement.CDN;

            private ResourcePlacement belrelioScriptPlacement;
            public ResourcePlacement BelrelioScriptPlacement
            {
                get { return belrelioScriptPlacement; }
                set
                {
                    SetProperty(ref belrelioScriptPlacement, value);
                }
            }
            private ResourcePlacement animationScriptPlacement;
            public ResourcePlacement AnimationScriptPlacement
            {
                get { return animationScriptPlacement; }
                set
                {
                    SetProperty(ref animationScriptPlacement, value);
                }
            }
            public ResourcePlacement GSAPScriptPlacement
            {
                get { return gsapScriptPlacement; }
                set
                {
                    SetProperty(ref gsapScriptPlacement, value);
                }
            }
            private ResourcePlacement imagesPlacement;
            public ResourcePlacement ImagesPlacement
            {
                get { return imagesPlacement; }
                set
                {
                    SetProperty(ref imagesPlacement, value);
                }
            }
            public override string FileExtension
            {
                get { return "html"; }
            }

            public override string DisplayName
            {
                get { return "HTML 5"; }
            }
            public override async Task Export(IFile file)
            {
                using (var stream = await file.OpenStreamForWriteAsync())
                {
                    await Export(stream);
                }
            }

            /// <summary>
            /// Runs synchronously and returns an already completed task.
            /// </summary>
            public override Task Export(Stream stream)
            {

                HtmlRenderContext context = new HtmlRenderContext(Container.Resolve<IDrawingProcessor>());
                ScriptBuilder sb = new ScriptBuilder();
                SvgAndGSAPRenderer svg = new SvgAndGSAPRenderer();
                svg.InsertWatermark = InsertWatermark;
                svg.AutoScale = AutoScale;
                // The renderer gets the returned animation, built with the serialization service
                // and drawing processor, rather than Document itself.
                var animation = RenderUtilities.CreateCopyForRender(Document , Container.Resolve<SerializationService>(),Container.Resolve<IDrawingProcessor>());
                // Output builds up in sb, and nothing reaches the stream until rendering finishes.
                svg.Render(animation, "Animation", context, sb);
                // Disposing the writer flushes the text and also closes the given stream, so the
                // stream can't be used after this returns.
                using (StreamWriter sw = new StreamWriter(stream))
                {
                    sw.Write(sb.Builder.ToString());

                }
                return Task.FromResult(0);
            }
        }
    }
