/*
 * Keeps an exported bitmap's width, height, DPI and scale consistent with a source size in scene
 * units, where 96 DPI means a scale of 1. Setting any one of width, height or DPI recomputes the
 * other two. While that runs, the recalculation flag makes the nested setter calls only store
 * their value and raise change notifications. SetSource has to come before width or height is set,
 * since those setters divide by the source size.
 */
using System;

namespace Belrelio.Animations.UI
{
    public class ExportBitmapSizeParameters : Observable
    {
        bool recalculation;
        int width;
        int height;
        double dpi;
        public ExportBitmapSizeParameters()
        {
            DPI = 96;
            Scale = 1.0;
        }
        /// <summary>
        /// Keeps the current DPI and derives the pixel size from it: DPI 144 on an 800 x 600 source
        /// gives scale 1.5 and 1200 x 900. Sizes are truncated, and a size that truncates to zero
        /// throws.
        /// </summary>
        public void SetSource(double sourceWidth, double sourceHeight)
        {
            SourceWidth = sourceWidth;
            SourceHeight = sourceHeight;
            recalculation = true;
            Scale = DPI / 96.0;
            Height = (int)(SourceHeight * Scale);
            Width = (int)(SourceWidth * Scale);
            recalculation = false;
        }
        double SourceWidth { get; set; }
        double SourceHeight { get; set; }
        public double Scale { get; private set; }

        public int Width
        {
            get { return width; }
            set
            {
                if (width != value)
                {
                    // The range check runs only when the value differs from the stored one, so
                    // setting the same width does nothing and raises no notification.
                    if (value <= 0)
                        throw new ArgumentOutOfRangeException();
                    width = value;
                    if (!recalculation)
                    {
                        recalculation = true;
                        try
                        {
                            // Width 400 on an 800 x 600 source gives scale 0.5, height 300 and DPI
                            // 48; the notification for Width is raised after those dependents have
                            // changed.
                            Scale = Width / SourceWidth;
                            Height = (int)(SourceHeight * Scale);
                            DPI = 96 * Scale;
                        }
                        finally
                        {
                            recalculation = false;
                        }
                    }
                    RaisePropertyChanged(nameof(Width));
                }
            } 
        }
        public int Height
        {
            get { return height; }
            set
            {
                if (height != value)
                {
                    if (value <= 0)
                        throw new ArgumentOutOfRangeException();
                    height = value;
                    if (!recalculation)
                    {
                        recalculation = true;
                        try
                        {
                            // Height drives the scale here, so Width is derived by truncation and
                            // can be one pixel off the exact aspect ratio.
                            Scale = Height / SourceHeight;
                            Width = (int)(SourceWidth * Scale);
                            DPI = 96 * Scale;
                        }
                        finally
                        {
                            recalculation = false;
                        }
                    }
                    RaisePropertyChanged(nameof(Height));
                }
            }
        }
        public double DPI
        {
            get { return dpi; }
            set
            {
                if (dpi != value)
                {
                    if (value <= 0)
                        throw new ArgumentOutOfRangeException();
                    dpi = value;
                    if (!recalculation)
                    {
                        recalculation = true;
                        try
                        {
                            // DPI 72 gives scale 0.75, so an 800 x 600 source becomes 600 x 450.
                            Scale = DPI / 96;
                            Height = (int)(SourceHeight * Scale);
                            Width = (int)(SourceWidth * Scale);
                        }
                        finally
                        {
                            recalculation = false;
                        }
                    }
                    RaisePropertyChanged(nameof(DPI));
                }
            }
        }

    }
}
