using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// The part of the current page that an export takes.
    /// </summary>
    public enum ExportArea
    {
        Page,
        Drawing,
        Selection
    }

    /// <summary>
    /// The export dialog: the format, the area of the current page, and for pictures the size in
    /// pixels, the resolution, the grid and the background. The file model's export filters read
    /// it as their parameters.
    /// </summary>
    public class ExportModel : ChildViewModel<DesignerModel>, IFileExportParameters
    {
        private BindItem<DrawingExportFormat> exportFormat;
        private BindItem<ExportArea> selectedArea;
        private int width;
        private int height;
        private double dpi;
        private bool exportGrid;
        private bool transparentBackground;
        /// <summary>
        /// Set while width, height and resolution follow each other, so that they do not rescale
        /// each other again.
        /// </summary>
        private bool recalculation;

        public ExportModel(IContainer container, DesignerModel parent)
            : base(container, parent)
        {
            Strings = new ExportStrings();
            Formats = Container.Resolve<IList<IFileExportFilter>>()
                .Select(f => new BindItem<DrawingExportFormat>(f.Format, f.Extension.ToUpperInvariant()))
                .ToList();
            Areas = new List<BindItem<ExportArea>>()
            {
                new BindItem<ExportArea>(ExportArea.Page, LS.GetString("Export", "AreaPage", "Page")),
                new BindItem<ExportArea>(ExportArea.Drawing, LS.GetString("Export", "AreaDrawing", "Drawing"))
            };
            if (!ParentModel.DocumentModel.SelectionService.IsEmpty)
            {
                Areas.Add(new BindItem<ExportArea>(ExportArea.Selection, LS.GetString("Export", "AreaSelection", "Selection")));
            }
            exportFormat = Formats.FirstOrDefault();
            SelectedArea = Areas[0];
        }

        public ExportStrings Strings { get; private set; }

        public IList<BindItem<DrawingExportFormat>> Formats { get; private set; }

        public IList<BindItem<ExportArea>> Areas { get; private set; }

        public BindItem<DrawingExportFormat> ExportFormat
        {
            get { return exportFormat; }
            set
            {
                if (SetProperty(ref exportFormat, value))
                {
                    RaisePropertyChanged(nameof(SelectedFormat));
                    RaisePropertyChanged(nameof(IsRasterFormat));
                    RaisePropertyChanged(nameof(IsTransparencySupported));
                }
            }
        }

        /// <summary>
        /// The format as the export dialog names it.
        /// </summary>
        public BindItem<DrawingExportFormat> SelectedFormat
        {
            get { return ExportFormat; }
            set { ExportFormat = value; }
        }

        /// <summary>
        /// Only pictures have a size in pixels, a resolution, a grid and a background to choose.
        /// </summary>
        public bool IsRasterFormat
        {
            get { return ExportFormat != null && (ExportFormat.Value == DrawingExportFormat.Png || ExportFormat.Value == DrawingExportFormat.Jpeg); }
        }

        public bool IsTransparencySupported
        {
            get { return ExportFormat != null && ExportFormat.Value == DrawingExportFormat.Png; }
        }

        /// <summary>
        /// A new area starts again at 96 dpi, one pixel to a page unit.
        /// </summary>
        public BindItem<ExportArea> SelectedArea
        {
            get { return selectedArea; }
            set
            {
                if (SetProperty(ref selectedArea, value) && value != null)
                {
                    ExportBounds = GetBounds(value.Value);
                    recalculation = true;
                    DPI = 96;
                    Width = (int)ExportBounds.Width;
                    Height = (int)ExportBounds.Height;
                    recalculation = false;
                }
            }
        }

        public Rectangle2D ExportBounds { get; private set; }

        /// <summary>
        /// Pixels to a page unit.
        /// </summary>
        public double Scale
        {
            get { return DPI / 96; }
        }

        /// <summary>
        /// Height and resolution follow the width, keeping the area's proportions.
        /// </summary>
        public int Width
        {
            get { return width; }
            set
            {
                if (SetProperty(ref width, value))
                {
                    RaisePropertyChanged(nameof(ExportWidth));
                    if (!recalculation && ExportBounds.Width > 0)
                    {
                        recalculation = true;
                        DPI = 96 * width / ExportBounds.Width;
                        Height = (int)(ExportBounds.Height * Scale);
                        recalculation = false;
                    }
                }
            }
        }

        /// <summary>
        /// Width and resolution follow the height, keeping the area's proportions.
        /// </summary>
        public int Height
        {
            get { return height; }
            set
            {
                if (SetProperty(ref height, value))
                {
                    RaisePropertyChanged(nameof(ExportHeight));
                    if (!recalculation && ExportBounds.Height > 0)
                    {
                        recalculation = true;
                        DPI = 96 * height / ExportBounds.Height;
                        Width = (int)(ExportBounds.Width * Scale);
                        recalculation = false;
                    }
                }
            }
        }

        /// <summary>
        /// The width as the dialog's number box edits it.
        /// </summary>
        public double ExportWidth
        {
            get { return Width; }
            set { Width = (int)value; }
        }

        public double ExportHeight
        {
            get { return Height; }
            set { Height = (int)value; }
        }

        /// <summary>
        /// 96 dpi is one pixel to a page unit; the size in pixels follows the resolution.
        /// </summary>
        public double DPI
        {
            get { return dpi; }
            set
            {
                if (SetProperty(ref dpi, value))
                {
                    RaisePropertyChanged(nameof(Scale));
                    if (!recalculation)
                    {
                        recalculation = true;
                        Width = (int)(ExportBounds.Width * Scale);
                        Height = (int)(ExportBounds.Height * Scale);
                        recalculation = false;
                    }
                }
            }
        }

        public bool ExportGrid
        {
            get { return exportGrid; }
            set
            {
                if (SetProperty(ref exportGrid, value))
                {
                    RaisePropertyChanged(nameof(IsGridExported));
                }
            }
        }

        public bool IsGridExported
        {
            get { return ExportGrid; }
            set { ExportGrid = value; }
        }

        public bool TransparentBackground
        {
            get { return transparentBackground; }
            set
            {
                if (SetProperty(ref transparentBackground, value))
                {
                    RaisePropertyChanged(nameof(IsTransparentBackground));
                }
            }
        }

        public bool IsTransparentBackground
        {
            get { return TransparentBackground; }
            set { TransparentBackground = value; }
        }

        int IFileExportParameters.DPI
        {
            get { return (int)DPI; }
        }

        /// <summary>
        /// The paper of the page, the elements on it, or the selected elements.
        /// </summary>
        private Rectangle2D GetBounds(ExportArea area)
        {
            var documentModel = ParentModel.DocumentModel;
            switch (area)
            {
                case ExportArea.Drawing:
                    return documentModel.Page.Elements.Count > 0 ? documentModel.Page.GetBoundingBox() : documentModel.Page.Bounds;
                case ExportArea.Selection:
                    return documentModel.SelectionService.Selection.OfType<Element>()
                        .Select(e => e.GetBoundingBox())
                        .Aggregate((a, b) => a | b);
                default:
                    return documentModel.Page.Bounds;
            }
        }
    }

    /// <summary>
    /// The captions of the export dialog, from the "Export" section of the localized strings.
    /// </summary>
    public class ExportStrings
    {
        private static string Get(string name, string defaultValue)
        {
            return LocalizationService.Current?.GetString("Export", name, defaultValue) ?? defaultValue;
        }

        public string tblFormat => Get(nameof(tblFormat), "Format");

        public string tblArea => Get(nameof(tblArea), "Area");

        public string tblWidth => Get(nameof(tblWidth), "Width");

        public string tblHeight => Get(nameof(tblHeight), "Height");

        public string tblDPI => Get(nameof(tblDPI), "DPI");

        public string tpGridBox => Get(nameof(tpGridBox), "Export grid");

        public string tpBackgroundBox => Get(nameof(tpBackgroundBox), "Transparent background");
    }
}
