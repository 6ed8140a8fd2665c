/*
 * Binds the shared bitmap export pipeline to PNG: the renderer goes to the base class, and the
 * overrides choose the file extension and both format values.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    public class PngExportFilter : BitmapExportFilterBase
    {
        public PngExportFilter(IImageRenderer renderer):base(renderer)
        {
        }

        public override string Extension => "png";
        public override DrawingExportFormat Format => DrawingExportFormat.Png;

        protected override BitmapFormat BitmapFormat => BitmapFormat.Png;
    }
}
