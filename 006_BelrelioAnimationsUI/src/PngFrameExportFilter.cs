/*
 * Configures the bitmap frame export for PNG. It adds an IsTransparent option and returns it from
 * GetIsTransparentBackgound as the transparent background setting.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations.UI
{
    public class PngFrameExportFilter : BitmapFrameExportFilterBase
    {
        public override string DisplayName
        {
            get { return "Current frame as Png"; }
        }


        public override string FileExtension
        {
            get { return "png"; }
        }

        protected override BitmapFormat BitmapFormat
        {
            get { return BitmapFormat.Png; }
        }
        private bool isTransparent;

        protected override bool GetIsTransparentBackgound()
        {
            return IsTransparent;
        }

        public bool IsTransparent
        {
            get { return isTransparent; }
            set
            {
                // Notifies only when the value actually changes, so setting the same value again
                // raises nothing.
                if (isTransparent != value)
                {
                    isTransparent = value;
                    RaisePropertyChanged("IsTransparent");
                }
            }
        }
    }
}
