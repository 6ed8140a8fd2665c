/*
 * Backs a dialog that picks the pixel size of an exported image while keeping the source canvas's
 * aspect ratio. Navigate loads the canvas size from the link. After that, setting any of Width,
 * Height or DPI recomputes Scale and the other two, with 96 DPI meaning scale 1. Export or Cancel
 * then closes the dialog with the model itself as the modal result, carrying Canceled and the
 * chosen values.
 */
using System;
using System.Text;
using Belrelio.Framework;
using Belrelio.Drawing;
using Belrelio.Drawing.Core;

namespace Belrelio.Drawing.UI
{
    public class ImageExportModel : NavigationModel
    {
        public class Link : ModelLink<ImageExportModel>
        {
            public Double CanvasWidth { get; set; }
            public Double CanvasHeight { get; set; }
        }

        public ImageExportModel(IContainer container) : base(container)
        {
            Title = LocalizationManager.GetString("Models", "ExportParameters", "Export parameters");
        }

        private Double SourceWidth { get; set; }
        private Double SourceHeight { get; set; }

        private Int32 width;
        private Int32 height;
        private Double dpi;

        public Double Scale { get; private set; }

        public Boolean Canceled { get; private set; }

        /// <summary>
        /// Set while one setter updates the others, so the nested setters just store their value
        /// instead of recalculating again and looping.
        /// </summary>
        private Boolean recalculation;

        public override void Navigate(ModelLink link)
        {
            var exportLink = link as Link;

            // The guard keeps these assignments from recomputing each other, so Scale is set to 1
            // explicitly; fractional canvas sizes are truncated.
            recalculation = true;

            SourceWidth = exportLink.CanvasWidth;
            SourceHeight = exportLink.CanvasHeight;

            Width = (Int32)exportLink.CanvasWidth;
            Height = (Int32)exportLink.CanvasHeight;
            DPI = 96;
            Scale = 1;

            recalculation = false;
        }

        public Int32 Width
        {
            get
            {
                return width;
            }
            set
            {
                if (width != value)
                {
                    if (value <= 0) throw new ArgumentOutOfRangeException();

                    width = value;

                    if (!recalculation)
                    {
                        recalculation = true;

                        try
                        {
                            // Scale is a double ratio: with a source of 800 by 600, setting Width
                            // to 400 gives scale 0.5, Height 300 and DPI 48. If Height truncates
                            // to 0, the nested setter throws after Width is already stored, and
                            // finally still clears the guard.
                            Scale = Width / SourceWidth;
                            Height = (Int32)(SourceHeight * Scale);
                            DPI = 96 * Scale;
                        }
                        finally
                        {
                            recalculation = false;
                        }
                    }

                    RaisePropertyChanged("Width");
                }
            }
        }

        public Int32 Height
        {
            get
            {
                return height;
            }
            set
            {
                if (height != value)
                {
                    if (value <= 0) throw new ArgumentOutOfRangeException();

                    height = value;

                    if (!recalculation)
                    {
                        recalculation = true;

                        try
                        {
                            // Mirrors the Width case: with a source of 800 by 600, setting Height
                            // to 300 gives scale 0.5, Width 400 and DPI 48.
                            Scale = Height / SourceHeight;
                            Width = (Int32)(SourceWidth * Scale);
                            DPI = 96 * Scale;
                        }
                        finally
                        {
                            recalculation = false;
                        }
                    }

                    RaisePropertyChanged("Height");
                }
            }
        }

        public Double DPI
        {
            get
            {
                return dpi;
            }
            set
            {
                if (dpi != value)
                {
                    if (value <= 0) throw new ArgumentOutOfRangeException();

                    dpi = value;

                    if (!recalculation)
                    {
                        recalculation = true;

                        try
                        {
                            // DPI 192 gives scale 2, so an 800 by 600 source becomes 1600 by 1200.
                            Scale = DPI / 96;
                            Height = (Int32)(SourceHeight * Scale);
                            Width = (Int32)(SourceWidth * Scale);
                        }
                        finally
                        {
                            recalculation = false;
                        }
                    }

                    RaisePropertyChanged("DPI");
                }
            }
        }

        [Command]
        public void Export()
        {
            // The product is taken in Int64, so very large sizes cannot overflow this check.
            if ((Int64)Width * Height > 61867356)
            {
                // An oversized request leaves the dialog open with a message instead of closing
                // it.
                UI.ShowMessage("The size of image is too big.");
                return;
            }

            // ModalResult is the model itself, so whoever reads it gets Canceled, Width, Height,
            // DPI and Scale from one object.
            Canceled = false;
            ModalResult = this;

            Close();
        }

        [Command]
        public void Cancel()
        {
            Canceled = true;
            ModalResult = this;

            Close();
        }
    }

    public class ImageExportModelSource : ModelSource<ImageExportModel>
    {
    }
}
