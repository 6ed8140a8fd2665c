  /*
   * Configures the bitmap sequence export for PNG. It adds an IsTransparent option and returns it
   * from GetIsTransparentBackgound as the transparent background setting.
   */
  using System;
using System.Threading.Tasks;
using System.IO;
using Belrelio.Drawing;

namespace Belrelio.Animations.UI
{
    public class PngSequenceExportFilter : BitmapSequenceExportFilterBase
    {
        protected override BitmapFormat BitmapFormat
        {
            get { return BitmapFormat.Png; }
        }

        public override string FileExtension
        {
            get { return "png"; }
        }

        private bool isTransparent;

        public override string DisplayName
        {
            get { return "Png Sequence"; }
        }

        /// <summary>
        /// Returns the user's IsTransparent choice as the background transparency flag.
        /// </summary>
        protected override bool GetIsTransparentBackgound()
        {
            return IsTransparent;
        }

        public bool IsTransparent
        {
            get { return isTransparent; }
            set
            {
                // Change notification fires only when the new value differs from the stored one.
                if (isTransparent != value)
                {
                    isTransparent = value;
                    RaisePropertyChanged("IsTransparent");
                }
            }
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
