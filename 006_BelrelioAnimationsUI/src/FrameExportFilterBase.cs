    /*
     * Frame export filters get their file Export here: it opens the file for writing, passes that
     * stream to the stream Export, then disposes it.
     */
    using System;
    using System.Threading.Tasks;
    using Belrelio.Drawing;

    namespace Belrelio.Animations.UI
    {
        public abstract class FrameExportFilterBase : ExportFilterBase
        {
            public override async Task Export(IFile file)
            {
                using (var stream = await file.OpenStreamForWriteAsync())
                {
                    await Export(stream);
                }
            }
        }
    }
