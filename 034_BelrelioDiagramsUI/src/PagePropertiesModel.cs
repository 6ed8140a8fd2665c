/*
 * Follows the designer's current document model and that model's current page. Whenever either one
 * changes, UpdatePage selects the page in the SelectionPropertyService and raises change notices
 * for Page and ChangeTracker. Plain properties map one page member each. Calculated ones convert
 * between units, and they write width, height, scale and grid spacing through the document model,
 * but margins straight onto the page. Each calculated property lists the page property names it is
 * computed from.
 */
using System.ComponentModel;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// The page properties pane's model: the settings of the selected document's page. Each value is
    /// a selection property over the page alone, so it follows the page's changes (and undo), and an
    /// edit is one transaction of the document's ChangeTracker. Lengths are in the page's units.
    /// </summary>
    public class PagePropertiesModel : ChildViewModel<DesignerModel>
    {
        /// <summary>
        /// A single service serves all the properties below, and its selection is at most the
        /// current page.
        /// </summary>
        private readonly SelectionPropertyService properties = new SelectionPropertyService();
        /// <summary>
        /// Kept in a field so that its PropertyChanged handler can be removed when the designer
        /// switches documents.
        /// </summary>
        private DocumentModel documentModel;

        public PagePropertiesModel(IContainer container, DesignerModel parentModel)
            : base(container, parentModel)
        {
            // Only changes of DesignerModel.DocumentModel matter here; the handler ignores every
            // other property.
            ParentModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(DesignerModel.DocumentModel))
                {
                    SetDocumentModel(ParentModel.DocumentModel);
                }
            };
            // The handler fires only on later changes, so the current document is taken once here.
            SetDocumentModel(ParentModel.DocumentModel);
        }

        private void SetDocumentModel(DocumentModel value)
        {
            // The handler is detached from the previous document so that its page changes no
            // longer refresh this pane.
            if (documentModel != null)
            {
                documentModel.PropertyChanged -= DocumentModel_PropertyChanged;
            }
            documentModel = value;
            if (documentModel != null)
            {
                documentModel.PropertyChanged += DocumentModel_PropertyChanged;
            }
            // Runs for a null document too, which clears the selection and raises the change
            // notices.
            UpdatePage();
        }

        private void DocumentModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the document's current page requires reselecting.
            if (e.PropertyName == nameof(DocumentModel.Page))
            {
                UpdatePage();
            }
        }

        private void UpdatePage()
        {
            // The tracker is assigned before Select, so the current document's tracker is already
            // in place when the page is selected.
            properties.ChangeTracker = ChangeTracker;
            // With no page, an empty array is selected and nothing is shown.
            properties.Select(Page != null ? new object[] { Page } : new object[0]);
            // Notifies binding code that Page and ChangeTracker may both have changed together
            // with the selection.
            RaisePropertyChanged(nameof(Page));
            RaisePropertyChanged(nameof(ChangeTracker));
        }

        public Page Page
        {
            // Both Page and ChangeTracker are null while there is no document model.
            get { return documentModel?.Page; }
        }

        public ChangeTracker ChangeTracker
        {
            get { return documentModel?.ChangeTracker; }
        }

        public SelectionProperty<string> Name
        {
            // GetProperty picks the page member through the lambda, with no conversion.
            get { return properties.GetProperty<string, Page>(p => p.Name); }
        }

        public SelectionProperty<double> Width
        {
            // The getter converts Size.X into page units. The setter ignores p and goes through
            // documentModel.PageWidth, which is read when the edit happens. The trailing names are
            // the page values the width depends on.
            get { return properties.GetCalculatedProperty<double, Page>("Width", p => p.ToPageDrawingUnits(p.Size.X), (p, value) => documentModel.PageWidth = value, "PaperSize", "PageOrientation", "DrawingMeasureUnit"); }
        }

        public SelectionProperty<double> Height
        {
            // Same as the width but for Size.Y and PageHeight, with the same dependencies.
            get { return properties.GetCalculatedProperty<double, Page>("Height", p => p.ToPageDrawingUnits(p.Size.Y), (p, value) => documentModel.PageHeight = value, "PaperSize", "PageOrientation", "DrawingMeasureUnit"); }
        }

        public SelectionProperty<PageOrientation> Orientation
        {
            get { return properties.GetProperty<PageOrientation, Page>(p => p.PageOrientation); }
        }

        public SelectionProperty<MeasureUnit> Units
        {
            get { return properties.GetProperty<MeasureUnit, Page>(p => p.DrawingMeasureUnit); }
        }

        public SelectionProperty<bool> IsInfinite
        {
            get { return properties.GetProperty<bool, Page>(p => p.IsInfinite); }
        }

        public SelectionProperty<bool> CanGrow
        {
            get { return properties.GetProperty<bool, Page>(p => p.CanGrow); }
        }

        public SelectionProperty<double> Scale
        {
            // The scale is shown as stored and written through documentModel.PageScale; its only
            // dependency is Scale itself.
            get { return properties.GetCalculatedProperty<double, Page>("Scale", p => p.Scale, (p, value) => documentModel.PageScale = value, "Scale"); }
        }

        public SelectionProperty<Color> BackgroundColor
        {
            get { return properties.GetProperty<Color, Page>(p => p.BackgroundColor); }
        }

        public SelectionProperty<bool> ShowMargins
        {
            get { return properties.GetProperty<bool, Page>(p => p.ShowMargins); }
        }

        /// <summary>
        /// Margins are stored in the default unit; they are shown in the page's units, not scaled.
        /// </summary>
        public SelectionProperty<double> MarginLeft
        {
            // Margins are replaced rather than changed in place. The setter builds a new Margins
            // from the three untouched sides plus the edited one, converted back with
            // ToPageObjectUnits. For example, editing Left keeps Right, Top and Bottom as they
            // were.
            get { return properties.GetCalculatedProperty<double, Page>("MarginLeft", p => p.ToPageDrawingUnits(p.Margins.Left), (p, value) => p.Margins = new Margins(p.ToPageObjectUnits(value), p.Margins.Right, p.Margins.Top, p.Margins.Bottom), "Margins", "DrawingMeasureUnit"); }
        }

        public SelectionProperty<double> MarginRight
        {
            // Same pattern as the left margin, with the edited value in the second slot of the
            // Margins constructor.
            get { return properties.GetCalculatedProperty<double, Page>("MarginRight", p => p.ToPageDrawingUnits(p.Margins.Right), (p, value) => p.Margins = new Margins(p.Margins.Left, p.ToPageObjectUnits(value), p.Margins.Top, p.Margins.Bottom), "Margins", "DrawingMeasureUnit"); }
        }

        public SelectionProperty<double> MarginTop
        {
            // The edited value goes in the third slot, Top.
            get { return properties.GetCalculatedProperty<double, Page>("MarginTop", p => p.ToPageDrawingUnits(p.Margins.Top), (p, value) => p.Margins = new Margins(p.Margins.Left, p.Margins.Right, p.ToPageObjectUnits(value), p.Margins.Bottom), "Margins", "DrawingMeasureUnit"); }
        }

        public SelectionProperty<double> MarginBottom
        {
            // The edited value goes in the fourth slot, Bottom.
            get { return properties.GetCalculatedProperty<double, Page>("MarginBottom", p => p.ToPageDrawingUnits(p.Margins.Bottom), (p, value) => p.Margins = new Margins(p.Margins.Left, p.Margins.Right, p.Margins.Top, p.ToPageObjectUnits(value)), "Margins", "DrawingMeasureUnit"); }
        }

        public SelectionProperty<bool> ShowGrid
        {
            get { return properties.GetProperty<bool, Page>(p => p.ShowGrid); }
        }

        public SelectionProperty<bool> SnapToGrid
        {
            get { return properties.GetProperty<bool, Page>(p => p.SnapToGrid); }
        }

        /// <summary>
        /// The grid step in the page's units, scaled, as the document model shows it.
        /// </summary>
        public SelectionProperty<double> GridSpacing
        {
            // Uses ToDrawingUnits rather than ToPageDrawingUnits and also depends on Scale, so
            // changing the scale changes the value shown for the same stored spacing.
            get { return properties.GetCalculatedProperty<double, Page>("GridSpacing", p => p.ToDrawingUnits(p.GridSpacing), (p, value) => documentModel.GridSpacing = value, "GridSpacing", "DrawingMeasureUnit", "Scale"); }
        }

        public SelectionProperty<double> AngleSnap
        {
            // Exposes the page's SnapAngle as it is, with no unit conversion.
            get { return properties.GetProperty<double, Page>(p => p.SnapAngle); }
        }

        public SelectionProperty<Color> GridColor
        {
            get { return properties.GetProperty<Color, Page>(p => p.GridColor); }
        }
    }
}
