   /*
    * Exports the animation as an AVI video. Export(Stream) opens an AviWriter sized from
    * BitmapSizeParameters at Fps. It then passes WriteCurrentFrame to WriteAnimation as the frame
    * callback, which renders a frame as JPEG and appends its bytes.
    */
   using System;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using Belrelio.Drawing;
using Belrelio.Drawing.Avi;

namespace Belrelio.Animations.UI
{
    public class VideoExportFilter : BitmapAnimationExportFilterBase
    {

        public override string FileExtension
        {
            get { return "avi"; }
        }

        /// <summary>
        /// Set only inside Export(Stream), and WriteCurrentFrame relies on it being set there.
        /// </summary>
        private AviWriter avi;

        public override string DisplayName
        {
            get { return "Avi Video"; }
        }

        public override async Task Export(IFile file)
        {
            using (var stream = await file.OpenStreamForWriteAsync())
            {
                await Export(stream);
            }
        }

        public override async Task Export(Stream stream)
        {
            using (avi = new AviWriter(stream, BitmapSizeParameters.Width, BitmapSizeParameters.Height, Fps))
            {
                await WriteAnimation(WriteCurrentFrame);
            }
        }
        private async Task WriteCurrentFrame(Document animatedDocument,Scene animatedScene)
        {
            using (MemoryStream framestream = new MemoryStream())
            {
                // The frame is encoded into a memory buffer, and ToArray copies its bytes into the
                // ImageData given to AddImage.
                await RenderCurrentFrame(framestream,animatedScene, BitmapFormat.Jpeg);
                avi.AddImage(new ImageData(framestream.ToArray()));
            }

        }


    }
}
