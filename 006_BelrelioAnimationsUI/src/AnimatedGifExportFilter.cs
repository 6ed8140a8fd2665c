/*
 * Encodes an animation as an animated GIF. Export(Stream) configures and starts an encoder, then
 * hands WriteCurrentFrame to WriteAnimation as its callback. WriteCurrentFrame renders a raw
 * bitmap into memory, decodes it and adds it to the encoder. Once all frames are awaited, the
 * encoder is finished and its output is written to the stream.
 */
using System;
using System.Threading.Tasks;
using Belrelio.Drawing;
using Belrelio;
using System.IO;
using Belrelio.Drawing.Gif;

namespace Belrelio.Animations.UI
{
    public class AnimatedGifExportFilter:BitmapAnimationExportFilterBase
    {
        /// <summary>
        /// Shared between Export and WriteCurrentFrame and replaced on every Export call, so frames
        /// can only be added after Export has created it.
        /// </summary>
        AnimatedGifEncoder gif;

        public override string FileExtension
        {
            get { return "gif"; }
        }

        public override string DisplayName
        {
            get { return "Animated GIF"; }
        }

        public override async Task Export(IFile file)
        {
            // The stream opened here is disposed once the stream overload has finished writing.
            using (var stream = await file.OpenStreamForWriteAsync())
                await Export(stream);
        }

        public async override Task Export(Stream stream)
        {
            gif = new AnimatedGifEncoder();
            gif.SetFrameRate(Fps);
            gif.SetRepeat(10);
            gif.SetSize(BitmapSizeParameters.Width, BitmapSizeParameters.Height);
            // Frame rate, repeat and size are all set before Start, which comes before the first
            // AddFrame.
            gif.Start();

            await WriteAnimation(WriteCurrentFrame);

            gif.Finish();

            gif.Output(stream);
        }

        async Task WriteCurrentFrame(Document animatedDocument, Scene animatedScene)
        {
            using (var bitmap = new MemoryStream())
            {
                await RenderCurrentFrame(bitmap, animatedScene, BitmapFormat.Raw);
                // Rewinds to the start so Bitmap.FromStream reads what RenderCurrentFrame just
                // wrote, not the empty end of the stream.
                bitmap.Position = 0;
                gif.AddFrame(Bitmap.FromStream(bitmap));
            }
        }
    }
}
