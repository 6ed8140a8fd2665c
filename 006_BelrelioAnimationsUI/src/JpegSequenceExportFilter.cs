  /*
   * Configures the bitmap sequence export for JPEG: it overrides the format, the "jpeg" extension
   * and the display name.
   */
  using System;
using System.Threading.Tasks;
using System.IO;
using Belrelio.Drawing;

namespace Belrelio.Animations.UI
{
    public class JpegSequenceExportFilter : BitmapSequenceExportFilterBase
    {
        protected override BitmapFormat BitmapFormat
        {
            get { return BitmapFormat.Jpeg; }
        }

        public override string FileExtension
        {
            get { return "jpeg"; }
        }

        public override string DisplayName
        {
            get { return "Jpeg Sequence"; }
        }

        /// <summary>
        /// Exporting to a single stream always throws NotSupportedException for this filter.
        /// </summary>
        public override Task Export(Stream stream)
        {
            throw new NotSupportedException();
        }

    }
}
