/*
 * Writes each animation frame as a standalone SVG file in a folder. This class declares its own
 * folder field and its own WriteCurrentFrame, so the bitmap rendering path of the base class is
 * not used. For each frame, the callback names the file from FileName, a five-digit FrameNumber
 * and "svg". It then renders the scene with SvgSceneRenderer into a fresh ScriptBuilder and writes
 * the text out.
 */
namespace Belrelio.Animations.UI
{
    using Belrelio.Animations.Render;
    using Belrelio.Drawing;
	using System;
	using System.IO;
	using System.Threading.Tasks;

	public sealed class SvgSequenceExportFilter : BitmapSequenceExportFilterBase
	{
        /// <summary>
        /// This is a separate field from the base class's private one, and it is the only folder
        /// that this class's WriteCurrentFrame reads.
        /// </summary>
        private IFolder folder;

        protected override Drawing.BitmapFormat BitmapFormat
        {
            get
            {
                throw new NotImplementedException();
            }
        }

		public override string FileExtension
		{
			get 
			{
				return "svg";
			}
		}

		public override string DisplayName
		{
			get 
			{
				return "Svg Sequence";
			}
		}

		public override Task Export(Stream stream)
		{
			throw new NotImplementedException();
		}

        public override async Task Export(IFolder folder)
        {
            // This must be set before WriteAnimation runs, because each frame callback creates its
            // file in this folder.
            this.folder = folder;

            await WriteAnimation(this.WriteCurrentFrame);
        }

        private async  Task WriteCurrentFrame(Document animatedDocument, Scene animatedScene)
        {
            using (var stream = await(await this.folder.CreateFile(this.FileName + FrameNumber.ToString("00000") + "." + this.FileExtension)).OpenStreamForWriteAsync())
            {
                SvgSceneRenderer renderer = new SvgSceneRenderer() 
                {
                    InsertWatermark = InsertWatermark, 
                };

                // A new context and builder are created for every frame, so each file contains
                // only that frame's markup.
                var context = new HtmlRenderContext(this.Container.Resolve<global::Belrelio.Drawing.IDrawingProcessor>());
                var scriptBuilder = new ScriptBuilder();

                var renderContext = new ScriptContext(context, scriptBuilder, context.IDGenerator);

                // The output size comes from the scene's Width and Height.
                renderer.Render(animatedScene, renderContext, new Vector2D(animatedScene.Width, animatedScene.Height), false, false);

                using (var writer = new StreamWriter(stream))
                {
                    writer.Write(scriptBuilder.Builder.ToString());
                }
            }
        }
    }
}
