/*
 * Exports a page as PNG. The page is rendered to a bitmap through the shared GetImage helper,
 * using this exporter's Scale and TransparentBackground, and then encoded to the stream by
 * PngEncoder.
 */
using System;
using Belrelio.Diagrams;
using System.Windows.Media.Imaging;
using System.IO;
using Belrelio.Compression;
using System.Windows.Media;
using Belrelio.Drawing;
using Belrelio.Drawing.Core;


namespace Belrelio.Drawing.UI
{
    public class PngExport : BitmapExportBase
    {
        public override IOperationResult<VoidResult> ExportAsync(Document document, Page page, Stream stream, bool showWatermark)
        {
            // The bitmap is rendered on the calling thread before the background operation starts,
            // because rendering builds UI elements that Silverlight ties to the UI thread; only
            // the PNG encoding runs in the background.
            var bitmap = CreateBitmap(page, showWatermark);
            return OperationResult.InBackground(
                () =>
                {
                    Encode(bitmap, stream);
                    return VoidResult.Instance;
                }
                );
        }

        public override void Export(Document document, Page page, Stream stream, bool showWatermark)
        {
            var bitmap = CreateBitmap(page, showWatermark);
            Encode(bitmap, stream);
        }

        private WriteableBitmap CreateBitmap(Page page, bool showWatermark)
        {
            return GetImage(page, Scale, showWatermark, TransparentBackground);
        }

        protected void Encode(WriteableBitmap image, Stream stream)
        {
            PngEncoder.Encode(image, stream);
        }

        public override String GetFormatName()
        {
            return "PNG";
        }

        public override String GetDefaultExtension()
        {
            return "png";
        }
    }
}
