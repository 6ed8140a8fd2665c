    /*
     * Configures the bitmap frame export for JPEG by overriding the display name, the "jpeg"
     * extension and BitmapFormat.Jpeg.
     */
    using Belrelio.Drawing;

    namespace Belrelio.Animations.UI
{
        public class JpegFrameExportFilter : BitmapFrameExportFilterBase
        {
            public override string DisplayName
            {
                get { return "Current frame as Jpeg"; }
            }

            public override string FileExtension
            {
                get { return "jpeg"; }
            }

            protected override BitmapFormat BitmapFormat
            {
                get { return BitmapFormat.Jpeg; }
            }
        }
    }
