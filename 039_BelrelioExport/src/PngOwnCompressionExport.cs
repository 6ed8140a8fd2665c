/*
 * PNG exporter that writes through PngEncoder instead of a WPF encoder.
 */
using Belrelio.Compression;
using Belrelio.Diagrams;
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Belrelio.Export
{
    public class PngOwnCompressionExport : ImageExportBase
    {
        public override BitmapEncoder GetBitmapEncoder()
        {
            // Never reached by Export, since the Encode override below does not call it.
            throw new NotSupportedException();
        }

        protected override void Encode(Stream stream, RenderTargetBitmap renderTargetBitmap)
        {
            PngEncoder.Encode(renderTargetBitmap, stream);
        }
    }
}
