/*
 * Binds the shared bitmap export pipeline to JPEG: the renderer goes to the base class, and the
 * overrides choose the file extension and both format values.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    public class JpegExportFilter:BitmapExportFilterBase
    {
        public JpegExportFilter(IImageRenderer renderer):base(renderer)
        {
        }

        public override string Extension => "jpeg";
        public override DrawingExportFormat Format => DrawingExportFormat.Jpeg;

        protected override BitmapFormat BitmapFormat => BitmapFormat.Jpeg;
    }
}
