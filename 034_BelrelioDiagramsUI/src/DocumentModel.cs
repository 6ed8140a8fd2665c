/*
 * Backs one open diagram in the designer. It fills in what the given Document lacks (a first page,
 * a theme, a document type), registers the document's services in LocalContainer, and gives the
 * view its tools, page settings, selection properties and commands. The current Page is the hub:
 * setting it clears the selection, rebinds the outline, refreshes the page-derived properties and
 * snapping, and picks a cached PageViewModel, so the page-relative properties and commands act on
 * whichever page is current. Multi-step edits run inside ChangeTracker transactions, and the view
 * calls Update each frame so that pending layout runs with tracking paused. Values with units are
 * shown in drawing units and stored in object units, using the page's conversion methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams.UI
{
    public class DocumentModel: DocumentModelBase, IViewService, IDocumentModel<Document>, IProvideBeziergonTool
    {
        /// <summary>
        /// One view model per page, created the first time the Page setter switches to that page
        /// and then reused.
        /// </summary>
        private Dictionary<Page, PageViewModel> views = new Dictionary<Page, PageViewModel>();
        /// <summary>
        /// Starts as true; only the SupportsMultiplePages setter changes it, and it raises a
        /// notification only when the value differs.
        /// </summary>
        private bool supportsMultiplePages = true;
        /// <summary>
        /// The document type's context tools provider, resolved in InitDocumentType from the
        /// document type through LocalContainer.
        /// </summary>
        private IContextToolsProvider docTypeContextRibbonProvider;

        /// <summary>
        /// Opens the document in a new model; a blank or whitespace name falls back to "New diagram".
        /// </summary>
        public DocumentModel(IContainer container, Document document, string name)
            : base(container)
        {
            // This default holds unless the name argument checked further down has some
            // non-whitespace text.
            DocumentName = "New diagram";
            
            // The layout service is kept in LayoutService as well, because Update reads its
            // IsSuspended flag on every frame.
            LayoutService = LocalContainer.RegisterInstance<DiagramLayoutService>(typeof(ILayoutService), new DiagramLayoutService());
            // Registers this model as the IProvideBeziergonTool that other components of
            // LocalContainer resolve.
            LocalContainer.RegisterInstance<DocumentModel>(typeof(IProvideBeziergonTool), this);
            LocalContainer.RegisterInstance<DefaultValuesService>(typeof(IDefaultValuesService), new DefaultValuesService());
            LocalContainer.RegisterInstance<DiagramProjector>(typeof(IProjector), DiagramProjector.Instance);
            LocalContainer.RegisterInstance<DocumentSmartTagService>(typeof(ISmartTagService), new DocumentSmartTagService(this));
            // The path shape tool draws PathShapes through it.
            LocalContainer.RegisterInstance<PathShapeService>(typeof(PathShapeService), new PathShapeService(LocalContainer, () => new PathShapeBlock()));
            // The freehand tool hands its strokes to it.
            LocalContainer.RegisterInstance<RecognizerFigureBuilder>(typeof(IApplyRecognizedService), new RecognizerFigureBuilder(LocalContainer));
            // The fill, line-caps and outline services, FindModel and LayerCommands are built
            // here, before Page is first set, because the Page setter calls OutlineService.SetRoot
            // and UpdatePageProperties.
            FillEditorService = new FillEditorService(LocalContainer);
            // What the fill pane can edit; the shape's fill is edited first.
            FillEditorService.Sources.Add(new FillEditorService.RelativeFillPropertyFillSource(LS.GetString("Properties", "FillPicker", "Fill"), FillProperty));
            // The stroke, text and text background sources are FillPropertyFillSource entries,
            // while the fill entry above is the relative kind.
            FillEditorService.Sources.Add(new FillEditorService.FillPropertyFillSource(LS.GetString("Properties", "StrokePicker", "Stroke"), StrokeProperty));
            FillEditorService.Sources.Add(new FillEditorService.FillPropertyFillSource(LS.GetString("Properties", "TextFillPicker", "Text"), TextFillProperty));
            FillEditorService.Sources.Add(new FillEditorService.FillPropertyFillSource(LS.GetString("Properties", "TextBackgroundPicker", "Text background"), TextBackgroundProperty));
            // The fill editor starts on the shape's fill, which is the first entry added.
            FillEditorService.Source = FillEditorService.Sources[0];
            LineCapsEditorService = new LineCapsEditorService(LocalContainer);
            OutlineService = new OutlineService(LocalContainer);
            FindModel = new FindModel(LocalContainer, this);
            LayerCommands = new LayerCommandsModel(LocalContainer, this);

            // An empty document gets a single page named "Page 1", so that Pages[0] below always
            // exists.
            if (document.Pages.Count == 0)
            {
                Page page = new Page();
                page.Name = "Page 1";
                document.Pages.Add(page);
            }
            // A document with no theme gets the default theme. A document that has one keeps it,
            // and ThemeBuilder.AddUnknownStyles is applied to it.
            if (document.Theme == null)
            {
                document.Theme = ThemeBuilder.BuildDefaultTheme();
            }
            else
            {
                ThemeBuilder.AddUnknownStyles(document.Theme);
            }
            // A document with no type is treated as a general document, so InitDocumentType and
            // DefaultToolboxGroupName always have a type to read.
            if (document.DocumentType == null)
            {
                document.DocumentType = new GeneralDocumentType();
            }
            if (!String.IsNullOrWhiteSpace(name))
            {
                DocumentName = name;
            }
            // The toolbox opens on the group that the document type names.
            DefaultToolboxGroupName = document.DocumentType.DefaultToolboxGroupName;
            // Document is assigned before Page, because the next line reads Document.Pages and the
            // Page setter falls back to Document when given null.
            Document = document;
            Page = Document.Pages[0];
            // The designer starts on the select tool, which is created at this point if it does
            // not exist yet.
            Tool = SelectTool;

            // Relays the document's Theme changes, so bindings to this model's Theme property
            // refresh.
            Document.PropertyChanged += Document_PropertyChanged;
            // Routes follow port moves by themselves; a committed change may also add the shape that a
            // connection ends at (the connect button's copy) without moving a port, so they are laid out again.
            ChangeTracker.StateChanged += (sender, e) => Page?.LayoutManager.InvalidateRoutes();
            PropertyChanged += (sender, e) =>
            {
                // The tab shows the title, with its mark of unsaved changes.
                if (e.PropertyName == "Title")
                {
                    RaisePropertyChanged("FileName");
                }
            };
            // Runs after Document is assigned, because it resolves by Document.DocumentType.
            InitDocumentType();
            // Opening a document is not a change of it.
            IsDocumentModified = false;
        }

        /// <summary>
        /// Lets the document type register its own services in LocalContainer, then resolves the
        /// provider of its context tools from the same container.
        /// </summary>
        private void InitDocumentType()
        {
            LocalContainer.Resolve<IContextRegister>(Document.DocumentType).Register(LocalContainer);
            docTypeContextRibbonProvider = LocalContainer.Resolve<IContextToolsProvider>(Document.DocumentType);
        }

        /// <summary>
        /// Only the Theme property is passed on; the document's other property changes are not
        /// raised on this model.
        /// </summary>
        private void Document_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Theme")
            {                
                RaisePropertyChanged("Theme");
            }
        }

        /// <summary>
        /// Hands the base class the document's pages as the composites it works on.
        /// </summary>
        protected override IEnumerable<ICompositeDrawingElement> GetAllPages()
        {
            return Document.Pages;
        }

        /// <summary>
        /// Called by the view on every frame.
        /// </summary>
        public override void Update()
        {            
            if (Page != null)
            {
                // Tracking is paused so that layout passes on every frame are not recorded as
                // user changes. ResumeTracking is not in a finally block, so an exception in the
                // update leaves tracking paused.
                ChangeTracker.SupressTracking();
                // Runs the page's layout only when the layout manager has pending work, and passes
                // along whether the layout service is suspended.
                Page.LayoutManager.UpdateIfDirty(LayoutService.IsSuspended);
                ChangeTracker.ResumeTracking();
            }
        }

        public FillEditorService FillEditorService { get; private set; }

        /// <summary>
        /// The layers pane's rows: the elements of the current page as a tree.
        /// </summary>
        public OutlineService OutlineService { get; private set; }

        public FindModel FindModel { get; private set; }

        /// <summary>
        /// The flow chart layout (the arrange pane's auto layout), a child of this document.
        /// </summary>
        public FlowChartModel FlowChartModel
        {
            // Not stored here: the child model is looked up on each access.
            get { return GetChildModel<FlowChartModel>(); }
        }

        public LayerCommandsModel LayerCommands { get; private set; }

        /// <summary>
        /// The name on the document's tab.
        /// </summary>
        public string FileName
        {
            get { return Title; }
        }

        public LineCapsEditorService LineCapsEditorService { get; private set; }

        private SelectTool selectTool;
        public SelectTool SelectTool
        {
            // Created on first use. Every NewTool below is given this same instance, so creating
            // any of those tools also creates the select tool.
            get { return selectTool ?? (selectTool = new SelectTool(LocalContainer)); }
        }

        /// <summary>
        /// The tool that the designer returns to after an insertion.
        /// </summary>
        public Tool DefaultTool
        {
            get { return SelectTool; }
        }

        private NewTool<LinePrimitive> lineTool;
		/// <summary>
		/// Created on first use, with SelectTool as the tool passed to it. The tools below follow
		/// the same pattern.
		/// </summary>
		public NewTool<LinePrimitive> LineTool
		{
            get
            {
                if(lineTool == null)
                {
                    lineTool = new NewTool<LinePrimitive>(LocalContainer, SelectTool);
                }
                return lineTool;
            }
		}
        
		private NewTool<RectangleBlock> rectangleTool;
		public NewTool<RectangleBlock> RectangleTool
		{
            get
            {
                if(rectangleTool == null)
                {
                    rectangleTool = new NewTool<RectangleBlock>(LocalContainer, SelectTool);
                }
                return rectangleTool;
            }
		}
        
		private NewTool<EllipseBlock> ellipseTool;
        public NewTool<EllipseBlock> EllipseTool
        {
            get
            {
                if (ellipseTool == null)
                {
                    ellipseTool = new NewTool<EllipseBlock>(LocalContainer, SelectTool);
                }
                return ellipseTool;
            }
        }

        private NewTool<AdvancedShapes.Diamond> diamondTool;
        public NewTool<AdvancedShapes.Diamond> DiamondTool
        {
            get
            {
                return diamondTool ?? (diamondTool = new NewTool<AdvancedShapes.Diamond>(LocalContainer, SelectTool));
            }
        }

        private NewTool<TextLabelBlock> textLabelTool;
        public NewTool<TextLabelBlock> TextLabelTool
        {
            get
            {
                // The lambda sets the Text of the label it receives to "Text".
                return textLabelTool ?? (textLabelTool = new NewTool<TextLabelBlock>(LocalContainer, SelectTool, l =>
                {
                    l.Text = "Text";                    
                }));
            }
        }

        private ConnectionTool connectTool;
        public ConnectionTool ConnectTool
        {
            get
            {
                // The connection, freehand, path shape and crop tools are each built lazily from
                // LocalContainer alone, without the select tool.
                return connectTool ?? (connectTool = new ConnectionTool(LocalContainer));
            }
        }

        private FreeHandTool freeHandTool;
        public FreeHandTool FreeHandTool
        {
            get
            {
                return freeHandTool ?? (freeHandTool = new FreeHandTool(LocalContainer));
            }
        }

        private PathShapeTool shapeTool;
        /// <summary>
        /// Draws and edits path shapes (polylines, polygons and curves).
        /// </summary>
        public PathShapeTool ShapeTool
        {
            get
            {
                return shapeTool ?? (shapeTool = new PathShapeTool(LocalContainer));
            }
        }

        private CropImageTool cropImageTool;
        public CropImageTool CropImageTool
        {
            get
            {
                return cropImageTool ?? (cropImageTool = new CropImageTool(LocalContainer));
            }
        }

        /// <summary>
        /// Switches the active tool to the crop tool, creating it if needed.
        /// </summary>
        public void CropPicture()
        {
            Tool = CropImageTool;
        }

        // The names that the desktop designer's key bindings use for the tools above.
        public Tool SelectionTool => SelectTool;
        public Tool TextTool => TextLabelTool;
        public Tool ConnectorTool => ConnectTool;
        public Tool FreehandTool => FreeHandTool;
        /// <summary>
        /// PanTool comes from the base class.
        /// </summary>
        public Tool HandTool => PanTool;
        /// <summary>
        /// The polyline, polygon and curve names all resolve to the same PathShapeTool instance.
        /// </summary>
        public Tool PolylineTool => ShapeTool;
        public Tool PolygonTool => ShapeTool;
        public Tool CurveTool => ShapeTool;

        public DiagramLayoutService LayoutService
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Raises FileSource only when a different object is assigned.
        /// </summary>
        private IFile fileSource;
        public IFile FileSource
        {
            get { return fileSource; }
            set 
            {
                if (fileSource != value)
                {
                    fileSource = value;
                    RaisePropertyChanged("FileSource");                    
                }
            }
        }

        /// <summary>
        /// Plain storage; nothing in this model reads or sets it.
        /// </summary>
        public string Guid { get; set; }
        
        private Document document;
        public Document Document
        {
            get
            {
                return document;
            }

            // Only the constructor assigns it. The new document's ReceiveNotification is hooked up
            // so that its automated notifications reach ChangeTracker.
            private set
            {
                if (document != value)
                {
                    document = value;
                    document.ReceiveNotification += document_ReceiveNotification;
                    RaisePropertyChanged("Document");
                }
            }
        }

        /// <summary>
        /// Each notification is handed the change tracker, and e.Receive decides what to record.
        /// </summary>
        private void document_ReceiveNotification(object sender, Belrelio.AutomatedNotification e)
        {
            e.Receive(ChangeTracker);
        }

        private Page page;
        public Page Page
        {
            get
            {
                return page;
            }

            // Setting the same page does nothing. Otherwise the old page's handler is removed
            // first, and the selection is cleared before the swap, so no element of the old page
            // stays selected on the new one.
            set
            {
                if (page != value)
                {
                    if (page != null)
                    {
                        page.PropertyChanged -= page_PropertyChanged;
                    }
                    SelectionService.Clear();
                    page = value;
                    // A null value falls back to the document's first page. With no pages at all,
                    // page stays null and ViewModel keeps its previous value.
                    if (page == null && Document != null && Document.Pages.Count > 0)
                    {
                        page = Document.Pages[0];
                    }
                    // CurrentPage is only another name for Page, so both names are raised
                    // together.
                    RaisePropertyChanged("Page");
                    RaisePropertyChanged("CurrentPage");
                    if (page != null)
                    {
                        
                        page.PropertyChanged += page_PropertyChanged;                    
                        OutlineService.SetRoot(page);
                    }
                    // Runs after the new page is hooked up, so the refreshed values and snap
                    // settings come from the new page.
                    UpdatePageProperties();
                    this.UpdateCommands();
                    if (page != null)
                    {
                        // Each page keeps one cached view model, so switching back to a page
                        // reuses its zoom and scroll position.
                        ViewModel = views.GetOrCreate(page, pg => new PageViewModel(pg, DiagramProjector.Instance, LocalContainer));
                    }
                }
            }
        }

        /// <summary>
        /// The page shown, under the name of the pages pane.
        /// </summary>
        public Page CurrentPage
        {
            get { return Page; }
            set { Page = value; }
        }

        /// <summary>
        /// Raised after the page or one of its properties changed.
        /// </summary>
        public event EventHandler PagePropertiesUpdated;

        /// <summary>
        /// Raises the five page-derived properties, notifies PagePropertiesUpdated listeners,
        /// updates the selection properties, and copies the page's grid, snapping, unit and scale
        /// settings into SnapService. With no page, only the notifications and the selection update
        /// happen.
        /// </summary>
        private void UpdatePageProperties()
        {
            RaisePropertyChanged("PageWidth");
            RaisePropertyChanged("PageHeight");
            RaisePropertyChanged("GridSpacing");
            RaisePropertyChanged("PageScale");
            RaisePropertyChanged("PageAutoSize");
            PagePropertiesUpdated?.Invoke(this, EventArgs.Empty);
            SelectionProperties.Update();
            if (Page != null)
            {                
                SnapService.GridSpacing = Page.GridSpacing;
                SnapService.SnapToGrid = Page.SnapToGrid;
                SnapService.DynamicGrid = Page.DynamicGrid;
                SnapService.DrawingMeasureUnit = Page.DrawingMeasureUnit;
                SnapService.Scale = Page.Scale;
            }
        }

        /// <summary>
        /// Any property change of the current page, whatever its name, refreshes everything in
        /// UpdatePageProperties.
        /// </summary>
        private void page_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdatePageProperties();
        }

        public double PageWidth
        {
            get { 
                if (Page == null)
                {
                    return 0;
                }
                // Page.Size.X is converted to the page drawing unit; with no page, the result is
                // 0.
                return Page.ToPageDrawingUnits(Page.Size.X); 
            }
            // A value of zero or less throws. Otherwise a "Custom" paper size in the default unit
            // replaces the page's paper: the new value, in object units, goes into one constructor
            // argument, and the other argument keeps the current paper side, scaled by its unit's
            // Ratio.
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                PaperSize paperSize;
                // Which constructor argument takes the new width depends on the orientation, and
                // PageHeight makes the opposite choice for the same orientation.
                if (Page.PageOrientation == PageOrientation.Portrait)
                {
                    paperSize = new PaperSize(Page.PaperSize.Height * Page.PaperSize.Unit.Ratio, Page.ToPageObjectUnits(value), "Custom", MeasureUnit.DefaultUnit);
                }
                else
                {
                    paperSize = new PaperSize(Page.ToPageObjectUnits(value), Page.PaperSize.Width * Page.PaperSize.Unit.Ratio, "Custom", MeasureUnit.DefaultUnit);
                }
                Page.PaperSize = paperSize;
            }            
        }
        
        public double PageHeight
        {
            get 
            {
                if (Page == null)
                {
                    return 0;
                }
                return Page.ToPageDrawingUnits(Page.Size.Y); 
            }
            // Same rules as PageWidth: zero or less throws, and a "Custom" paper in the default
            // unit is built from the new value and one kept side.
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                PaperSize paperSize;
                if (Page.PageOrientation != PageOrientation.Portrait)
                {
                    paperSize = new PaperSize(Page.PaperSize.Height* Page.PaperSize.Unit.Ratio, Page.ToPageObjectUnits(value), "Custom", MeasureUnit.DefaultUnit);
                }
                else
                {
                    paperSize = new PaperSize(Page.ToPageObjectUnits(value), Page.PaperSize.Width * Page.PaperSize.Unit.Ratio, "Custom", MeasureUnit.DefaultUnit);
                }
                Page.PaperSize = paperSize;
            }
        }

        public double GridSpacing
        {
            get
            {
                if (Page == null)
                {
                    return 0;
                }
                // Grid spacing is stored in object units and shown in drawing units. The setter
                // converts back and expects a current page.
                return Page.ToDrawingUnits(Page.GridSpacing);
            }
            set
            {
                Page.GridSpacing = Page.ToObjectUnits(value);
            }
        }

        public double PageScale
        {
            get
            {
                if (Page == null)
                {
                    return 0;
                }
                return Page.Scale;
            }
            // With no page, nothing happens. A value of zero or less is stored as 1, so setting 0
            // or -2 gives a scale of 1.
            set
            {
                if (Page != null)
                {
                    if (value > 0)
                    {
                        Page.Scale = value;
                    }
                    else
                    {
                        Page.Scale = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Maps straight to Page.CanGrow; with no page, it reads false and writes are ignored.
        /// </summary>
        public bool PageAutoSize
        {
            get
            {
                if (Page == null)
                {
                    return false;
                }
                return Page.CanGrow;
            }
            set
            {
                if (Page != null)
                {
                    Page.CanGrow = value;
                }
            }
        }

        private ObservableCollection<PaperSize> paperSizes;
        public IList<PaperSize> PaperSizes
        {
            get 
            {
                // Built once, as an ObservableCollection filled from PaperSize.StandardSizes.
                // Changes to this list are not made to StandardSizes.
                return paperSizes ?? (paperSizes = new ObservableCollection<PaperSize>(PaperSize.StandardSizes));
            }
        }

        private DrawingViewModel viewModel;
        public override DrawingViewModel ViewModel
        {
            get { return viewModel; }
            // Raises ViewModel only when a different view model is assigned; the Page setter is
            // what assigns it.
            protected set 
            {
                if (viewModel != value)
                {
                    viewModel = value;
                    RaisePropertyChanged("ViewModel");
                }
            }
        }

        public override bool SupportsMultiplePages
        {
            get
            {
                return supportsMultiplePages;
            }
            set
            {
                if (supportsMultiplePages != value)
                {
                    supportsMultiplePages = value;
                    RaisePropertyChanged("SupportsMultiplePages");
                }
            }
        }

        /// <summary>
        /// Read from the document each time, so ApplyTheme and any other change of Document.Theme
        /// shows up here.
        /// </summary>
        public override IStyleProvider Theme
        {
            get { return Document.Theme; }
        }

        /// <summary>
        /// The getter converts the element's X from object units to drawing units. The setter
        /// converts the value back and replaces only X, keeping Y.
        /// </summary>
        public SelectionProperty<double> XProperty
        {
            get
            {
                return SelectionProperties.GetCalculatedProperty<double, IRectangleElement>(
                    "XM",
                    o => Page.ToDrawingUnits(o.Location.X),
                    (o, value) => o.Location = new Vector2D(Page.ToObjectUnits(value), o.Location.Y),
                    "Location"
                );
            }
        }

        public SelectionProperty<double> YProperty
        {
            get
            {
                return SelectionProperties.GetCalculatedProperty<double, IRectangleElement>(
                    "YM", 
                    o => Page.ToDrawingUnits(o.Location.Y), 
                    (o, value) => o.Location = new Vector2D(o.Location.X, Page.ToObjectUnits(value)),
                    "Location"
                );
            }
        }

        /// <summary>
        /// Width and height follow the same pattern as X and Y: one component of Size is converted
        /// and replaced, and the other is kept.
        /// </summary>
        public SelectionProperty<double> WidthProperty
        {
            get
            {
                return SelectionProperties.GetCalculatedProperty<double, IRectangleElement>(
                    "WidthM", 
                    o => Page.ToDrawingUnits(o.Size.X), 
                    (o, value) => o.Size = new Vector2D(Page.ToObjectUnits(value), o.Size.Y), 
                    "Size"
                );
            }
        }

        public SelectionProperty<double> HeightProperty
        {
            get
            {
                return SelectionProperties.GetCalculatedProperty<double, IRectangleElement>(
                    "HeightM", 
                    o => Page.ToDrawingUnits(o.Size.Y), 
                    (o, value) => o.Size = new Vector2D(o.Size.X, Page.ToObjectUnits(value)), 
                    "Size"
                );
            }
        }

        /// <summary>
        /// Rotation is handled in degrees. For rectangular elements, the setter moves Location by
        /// the change in the rotated half-size, so the point Location plus the rotated half-size
        /// stays fixed. Example: Size (100,50) going from 0 to 180 degrees turns the half-size
        /// (50,25) into (-50,-25), so Location moves by (100,50).
        /// </summary>
        public SelectionProperty<double> RotationProperty
        {
            get
            {
                return this.SelectionProperties.GetCalculatedProperty<double, ISupportRotation>("RotationC", s => s.Rotation,
                    (s, value) =>
                    {
                        var rectangular = s as IRectangleElement;
                        if(rectangular != null)
                        {
                            rectangular.Location -= (rectangular.Size / 2).Rotate(GeometryUtilities.ConvertToRadians(value)) - (rectangular.Size / 2).Rotate(GeometryUtilities.ConvertToRadians(s.Rotation));
                        }
                        s.Rotation = value;
                    }, "Rotation"
                );
            }
        }

        /// <summary>
        /// The corner radius and the thickness below use the same drawing-unit conversion as the
        /// size properties.
        /// </summary>
        public SelectionProperty<double> CornerRadiusProperty
        {
            get
            {
                return SelectionProperties.GetCalculatedProperty<double, ISupportCornerRounding>(
                        "CornerRadiusM", 
                        o => Page.ToDrawingUnits(o.CornerRadius), 
                        (o, value) => o.CornerRadius = Page.ToObjectUnits(value), "CornerRadius"
                    );
            }
        }

        public SelectionProperty<double> ThicknessProperty
        {
            get
            {
                return this.SelectionProperties.GetCalculatedProperty<double, ISupportThickness>("Thickness",
                    o =>
                    {
                        return Page.ToDrawingUnits(o.Thickness);
                    },
                    (o, value) =>
                    {
                        o.Thickness = Page.ToObjectUnits(value);
                    }, "Thickness"
                );
            }
        }
        
        /// <summary>
        /// The custom route is reset unless both the old and the new type are Stepped or
        /// RoundedStepped. Example: Stepped to RoundedStepped keeps the route points, while
        /// Straight to Curved or Stepped to Orthogonal starts a new CustomRoute.
        /// </summary>
        public SelectionProperty<ConnectionRouteType> RouteTypeProperty
        {
            get
            {
                return this.SelectionProperties.GetCalculatedProperty<ConnectionRouteType, Connection>("RouteType", 
                    c => c.RouteType, 
                    (c, value) =>
                    {
                        ConnectionRouteType currentRouteType = c.RouteType;
                        if ((currentRouteType != ConnectionRouteType.Stepped && currentRouteType != ConnectionRouteType.RoundedStepped) || (value != ConnectionRouteType.Stepped && value != ConnectionRouteType.RoundedStepped))
                        {
                            c.CustomRoute = new CustomRoute();
                        }                        
                        c.RouteType = value;
                    }, "RouteType"
                );
            }
        }

        /// <summary>
        /// Maps TextPlacement to a bool. Writing false sets Normal, so any other placement reads as
        /// false and becomes Normal when written.
        /// </summary>
        public SelectionProperty<bool> PlaceTextInsideProperty
        {
            get
            {
                return SelectionProperties.GetCalculatedProperty<bool, ISupportTextPlacement>(
                    "PlaceTextInside", 
                    o => o.TextPlacement == TextPlacement.Inside, 
                    (o, value) => o.TextPlacement = value ? TextPlacement.Inside : TextPlacement.Normal,
                    "TextPlacement"
                );
            }
        }

        public SelectionProperty<string> NameProperty
        {
            get { return DirectSelectionProperties.GetProperty<string, Element>(e => e.Name); }
        }

        public SelectionProperty<bool> IsVisibleProperty
        {
            get { return DirectSelectionProperties.GetProperty<bool, Element>(e => e.IsVisible); }
        }

        public SelectionProperty<bool> IsLockedProperty
        {
            get { return DirectSelectionProperties.GetProperty<bool, Element>(e => e.IsLocked); }
        }

        public SelectionProperty<bool> IsLayoutObstacleProperty
        {
            get { return SelectionProperties.GetProperty<bool, ILayoutObstacle>(e => e.IsLayoutObstacle); }
        }
                
        /// <summary>
        /// The theme is cloned through serialization, so the document does not share the object it
        /// was given. Document_PropertyChanged then relays the Theme change.
        /// </summary>
        [Command]
        public void ApplyTheme(DocumentTheme theme)
        {
            Document.Theme = SerializationService.CreateClone(theme);
        }                

        /// <summary>
        /// Both ends of every selected connection are moved onto the "figure" port of the shape
        /// they are attached to, inside one transaction. Selected items that are not connections
        /// are ignored.
        /// </summary>
        [Command]
        public void ResetConnections()
        {
            ChangeTracker.BeginTransaction();
            foreach (var item in SelectionService.Selection)
            {
                IConnection connection = item as IConnection;
                if (connection != null)
                {
                    ResetConnector(connection.StartPort);
                    ResetConnector(connection.EndPort);
                }
            }
            ChangeTracker.CommitTransaction();
        }

        /// <summary>
        /// Does nothing when the port has no connector, when the connector is already on the
        /// master's "figure" port, or when the master has no such port. Otherwise the connector is
        /// disconnected and the same slave port is connected to the figure port.
        /// </summary>
        private void ResetConnector(ConnectionPort port)
        {
            Connector connector = ConnectionHelper.GetConnector(port);
            if (connector != null && connector.MasterPort.Id != "figure")
            {
                ConnectionPort newPort = connector.Master.GetPort("figure");
                if (newPort != null)
                {
                    ConnectionHelper.Disconnect(connector);
                    ConnectionHelper.Connect(newPort, connector.SlavePort);
                }
            }
        }

        /// <summary>
        /// Grouping is always available, and a new group is a plain Group.
        /// </summary>
        public override Belrelio.Drawing.ICompositeDrawingElement CreateEmptyGroup()
        {
            return new Group();
        }

        protected override bool IsGroupingSupported()
        {
            return true;
        }

        /// <summary>
        /// Inserts the picture at 200x200, centred in the visible area: the model point at the
        /// middle of the view, less half the size, which is (100,100).
        /// </summary>
        public void InsertPicture(byte[] data)
        {
            PictureBlock picture = new PictureBlock() { ImageStream = data, Size = new Vector2D(200, 200), StyleName = "Normal" };
            picture.Location = ViewModel.ToModel(ViewModel.ClientSize / 2) - new Vector2D(100, 100);
            // The picture is added to the current page only, with the "Normal" style.
            Page.Elements.Add(picture);
        }

        /// <summary>
        /// Reads an SVG drawing into shapes; several elements are wrapped in one Group, so they are
        /// inserted as a single unit. A drawing with no elements throws.
        /// </summary>
        public void InsertSvg(Stream stream, IHitTestContext hitTestContext)
        {
            // The whole stream is read as SVG text, and disposing the reader also closes the
            // stream.
            using (StreamReader reader = new StreamReader(stream))
            {
                string stringContent = reader.ReadToEnd();
                SvgPresenter presenter = new SvgPresenter();
                BeziergonDrawingContext context = new BeziergonDrawingContext(hitTestContext);
                presenter.Draw(context, stringContent);
                if (context.ResultElements.Count == 0)
                {
                    throw new Exception("Can't read the file");
                }
                else if (context.ResultElements.Count == 1)
                {
                    Page.Elements.Add(context.ResultElements[0]);
                }
                else
                {
                    Group group = new Group();
                    foreach (var element in context.ResultElements)
                    {
                        group.Elements.Add(element);
                    }
                    Page.Elements.Add(group);
                }
            }
        }

        /// <summary>
        /// The new page copies the current page's paper, unit, grid, snapping and scale settings,
        /// is inserted just after the current page, and becomes the current page. Example: with
        /// pages [A,B] and A current, the result is [A,New,B].
        /// </summary>
        [Command(Name = "NewPage")]
        public void AddNewPage()
        {
            Page page = new Page();
            page.Name = "New page";
            page.PaperSize = Page.PaperSize;
            page.DrawingMeasureUnit = Page.DrawingMeasureUnit;
            page.ShowGrid = Page.ShowGrid;
            page.SnapToGrid = Page.SnapToGrid;
            page.DynamicGrid = Page.DynamicGrid;
            page.Scale = Page.Scale;
            page.GridSpacing = Page.GridSpacing;
            int currentPageIndex = Document.Pages.IndexOf(Page);
            int index = currentPageIndex + 1;
            Document.Pages.Insert(index, page);
            Page = page;
            this.UpdateCommands();
        }

        /// <summary>
        /// Throws when only one page is left, which is the case that DeletePageIsEnabled rules out.
        /// The page shown next is the one before the deleted page, or the second page when the
        /// first is deleted. Example: deleting A from [A,B,C] shows B, and deleting C shows B.
        /// </summary>
        [Command]
        public void DeletePage()
        {
            if (Document.Pages.Count <= 1)
            {
                throw new Exception();
            }
            int currentPageIndex = Document.Pages.IndexOf(Page);
            int previousPageIndex = currentPageIndex - 1;
            if (previousPageIndex == -1)
            {
                previousPageIndex = 1;
            }
            Page pageToDelete = Page;
            // The view switches away before the page is removed, so the Page setter unhooks the
            // page while it is still in the document.
            Page = Document.Pages[previousPageIndex];
            Document.Pages.Remove(pageToDelete);
            this.UpdateCommands();
        }

        public bool DeletePageIsEnabled()
        {
            return Document.Pages.Count > 1;
        }

        /// <summary>
        /// The first page does nothing. Otherwise the page is taken out and put back one index
        /// earlier, so with [A,B,C] and B current, the result is [B,A,C].
        /// </summary>
        [Command]
        public void MovePageUp()
        {
            Page page = Page;
            int currentPageIndex = Document.Pages.IndexOf(Page);
            if (currentPageIndex == 0)
            {
                return;
            }            
            Document.Pages.Remove(page);
            Document.Pages.Insert(currentPageIndex - 1, page);
            Page = page;
            this.UpdateCommands();
        }

        public bool MovePageUpIsEnabled()
        {
            return Document.Pages.Count > 1 && Document.Pages.IndexOf(Page) > 0;
        }

        /// <summary>
        /// The last page does nothing. Otherwise the page moves one index later, so with [A,B,C]
        /// and B current, the result is [A,C,B].
        /// </summary>
        [Command]
        public void MovePageDown()
        {
            Page page = Page;
            int currentPageIndex = Document.Pages.IndexOf(Page);
            if (currentPageIndex == Document.Pages.Count - 1)
            {
                return;
            }
            Document.Pages.Remove(page);
            Document.Pages.Insert(currentPageIndex + 1, page);
            Page = page;
            this.UpdateCommands();
        }

        public bool MovePageDownIsEnabled()
        {
            return Document.Pages.Count > 1 && Document.Pages.IndexOf(Page) < Document.Pages.Count - 1;
        }

        /// <summary>
        /// Writing the page to a string and reading it back gives a separate copy. The copy is
        /// named with " Copy" added, inserted after the original, and made the current page.
        /// </summary>
        [Command]
        public void DuplicatePage()
        {
            Page page = SerializationService.ReadFromString(SerializationService.WriteToString(Page)) as Page;
            page.Name += " Copy";
            int currentPageIndex = Document.Pages.IndexOf(Page);
            int index = currentPageIndex + 1;
            Document.Pages.Insert(index, page);
            Page = page;
            this.UpdateCommands();
        }

        /// <summary>
        /// Asks for a new name of the current page; a cancelled prompt leaves it as it was.
        /// </summary>
        public async void RenamePage()
        {
            var name = await Container.Resolve<IMessageDialog>().PromtAsync(LS.GetString("Pages", "RenamePage", "Rename page"), LS.GetString("Pages", "Name", "Name"), Page.Name);
            if (name != null)
            {
                Page.Name = name;
            }
        }

        /// <summary>
        /// Asks for a new name of an element of the layers pane; a cancelled prompt leaves it as it was.
        /// </summary>
        public async void RenameElement(Element element)
        {
            var name = await Container.Resolve<IMessageDialog>().PromtAsync(LS.GetString("Layers", "RenameElement", "Rename"), LS.GetString("Layers", "Name", "Name"), element.Name);
            if (name != null)
            {
                element.Name = name;
            }
        }

        /// <summary>
        /// The orientation, unit and paper-size commands change the page only. The page's
        /// PropertyChanged handler then refreshes the derived values and the snapping.
        /// </summary>
        [Command]
        public void SetPageToPortrait()
        {
            Page.PageOrientation = PageOrientation.Portrait;
        }

        [Command]
        public void SetPageToLandscape()
        {
            Page.PageOrientation = PageOrientation.Landscape;
        }

        [Command]
        public void SetPageUnit(MeasureUnit unit)
        {
            Page.DrawingMeasureUnit = unit;
        }

        [Command]
        public void SetPageSize(PaperSize size)
        {
            Page.PaperSize = size;
        }

        /// <summary>
        /// The matches are added to the existing selection. Plain SelectAll takes every visible,
        /// unlocked top-level element, each group as a whole.
        /// </summary>
        [Command]
        public void SelectAll()
        {
            SelectAll(element => true);
        }

        /// <summary>
        /// Searches inside groups, so connections nested in groups that do not match are found too.
        /// </summary>
        [Command]
        public void SelectConnections()
        {
            SelectAll(element => element is IConnection, true);
        }

        [Command]
        public void SelectNodes()
        {
            SelectAll(element => element is INode, true);
        }

        private void SelectAll(Func<Element, bool> filter, bool selectInGroups = false)
        {
            List<Element> toSelect = new List<Element>();
            FindSelection(filter, toSelect, this.Page, selectInGroups);
            SelectionService.SelectMany(toSelect, Belrelio.Drawing.SelectionMode.Add);
        }

        /// <summary>
        /// Hidden or locked elements are skipped together with their contents. An element that
        /// matches the filter is added and not searched further. A group that does not match is
        /// searched only when selectInGroups is true.
        /// </summary>
        private void FindSelection(Func<Element, bool> filter, List<Element> toSelect, ICompositeDrawingElement composite, bool selectInGroups)
        {
            foreach (IDrawingElement child in composite.Elements)
            {
                Element element = (Element)child;
                if (element.IsVisible && !element.IsLocked)
                {
                    if (filter(element) == true)
                    {
                        toSelect.Add(element);
                    }
                    else
                    {
                        if (selectInGroups)
                        {
                            IGroup group = element as IGroup;
                            if (group != null)
                            {
                                FindSelection(filter, toSelect, group, selectInGroups);
                            }
                        }
                    }
                }
            }
        }

        #region commands under the names of the desktop designer's key bindings

        /// <summary>
        /// Sets the active tool through the base class's SetTool.
        /// </summary>
        [Command(Name = "SelectTool")]
        public void SelectToolByKey(Tool tool)
        {
            SetTool(tool);
        }

        /// <summary>
        /// These commands only forward to the base class's ordering methods and their enabled
        /// checks, under other names.
        /// </summary>
        [Command]
        public void BringForward()
        {
            MoveForwards();
        }

        public bool BringForwardIsEnabled()
        {
            return MoveForwardsIsEnabled();
        }

        [Command]
        public void SendBackward()
        {
            MoveBackwards();
        }

        public bool SendBackwardIsEnabled()
        {
            return MoveBackwardsIsEnabled();
        }

        [Command]
        public void BringToFront()
        {
            MoveToFront();
        }

        public bool BringToFrontIsEnabled()
        {
            return MoveToFrontIsEnabled();
        }

        [Command]
        public void SendToBack()
        {
            PutToBack();
        }

        public bool SendToBackIsEnabled()
        {
            return PutToBackIsEnabled();
        }

        #endregion

        #region the arrange pane's connect and splines sections

        [Command]
        public void Connect()
        {
            // Each selected shape is joined to the next by the connection that it makes, between
            // their figure ports, as the shape's connect button joins it to its copy.
            List<INode> nodes = SelectionService.Selection.OfType<INode>().Where(n => n.FigurePort != null).ToList();
            using (ChangeTracker.BeginTransaction())
            {
                for (int i = 1; i < nodes.Count; i++)
                {
                    // Each connection is made by the auto-connect service resolved for the earlier
                    // node of the pair. It is inserted under the view's root element before its
                    // two ends are connected.
                    IConnection connection = LocalContainer.Resolve<IAutoConnectable>(nodes[i - 1]).CreateConnection();
                    DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), connection);
                    ConnectionHelper.Connect(nodes[i - 1].FigurePort, connection.StartPort);
                    ConnectionHelper.Connect(nodes[i].FigurePort, connection.EndPort);
                }
            }
        }

        public bool ConnectIsEnabled()
        {
            // At least two selected nodes with a figure port are needed, because one node gives no
            // pair.
            return !IsReadOnly && SelectionService.Selection.OfType<INode>().Count(n => n.FigurePort != null) > 1;
        }

        [Command]
        public void StraightLines()
        {
            // Applies RouteTypeProperty's setter to the selected connections, including its rule
            // for resetting custom routes. UpdateCommands then refreshes which commands are
            // enabled.
            RouteTypeProperty.Value = ConnectionRouteType.Straight;
            UpdateCommands();
        }

        public bool StraightLinesIsEnabled()
        {
            return !IsReadOnly && RouteTypeProperty.IsEnabled;
        }

        [Command]
        public void CurvedLines()
        {
            RouteTypeProperty.Value = ConnectionRouteType.Curved;
            UpdateCommands();
        }

        public bool CurvedLinesIsEnabled()
        {
            return !IsReadOnly && RouteTypeProperty.IsEnabled;
        }

        [Command]
        public void OrthogonalLines()
        {
            RouteTypeProperty.Value = ConnectionRouteType.Orthogonal;
            UpdateCommands();
        }

        public bool OrthogonalLinesIsEnabled()
        {
            return !IsReadOnly && RouteTypeProperty.IsEnabled;
        }

        /// <summary>
        /// The one selected connection when its route is straight: its route points are its corners.
        /// </summary>
        private Connection SelectedStraightConnection()
        {
            Connection connection = SelectionService.Selection.Count == 1 ? SelectionService.PrimarySelection as Connection : null;
            return connection != null && connection.RouteType == ConnectionRouteType.Straight ? connection : null;
        }

        /// <summary>
        /// The last figure of the single selected path shape. It is null when the selection is not
        /// exactly one path shape or that shape has no figures.
        /// </summary>
        private IPathShapeFigure SelectedPathFigure()
        {
            return SelectionService.Selection.Count == 1 ? (SelectionService.PrimarySelection as IPathShape)?.Figures.LastOrDefault() : null;
        }

        [Command]
        public void AddPoint()
        {
            Connection connection = SelectedStraightConnection();
            IPathShapeFigure figure = SelectedPathFigure();
            using (ChangeTracker.BeginTransaction())
            {
                if (connection != null)
                {
                    // A corner in the middle of the last segment, as dragging that segment's middle
                    // handle adds one.
                    CustomRoute route = (CustomRoute)connection.CustomRoute.Clone();
                    route.Points.Add(new CustomRoutePoint() { Point = (connection.Points[connection.Points.Count - 2] + connection.Points[connection.Points.Count - 1]) / 2 });
                    connection.CustomRoute = route;
                }
                else if (figure != null && figure.Points.Count > 1)
                {
                    // The last segment is split at its middle (the cubic at t = 0.5).
                    IPathShapePoint p0 = figure.Points[figure.Points.Count - 2], p1 = figure.Points[figure.Points.Count - 1];
                    Vector2D middle = GeometryUtilities.GetCubicBezierPoint(p0.Position, p0.GetNextControlPoint(), p1.GetPreviousControlPoint(), p1.Position, 0.5);
                    // The new point is inserted before the figure's last point. Example: with 4
                    // points, it goes in at index 3.
                    LocalContainer.Resolve<PathShapeService>().AddPointAt(figure, middle, figure.Points.Count - 1);
                }
            }
            // AddPoint does nothing inside the transaction when neither a straight connection nor
            // a path figure with at least two points is selected.
            UpdateCommands();
        }

        public bool AddPointIsEnabled()
        {
            // Enabled when AddPoint has something to act on: a single straight connection, or a
            // selected path figure with at least two points.
            return !IsReadOnly && (SelectedStraightConnection() != null || SelectedPathFigure()?.Points.Count > 1);
        }

        [Command]
        public void RemovePoint()
        {
            Connection connection = SelectedStraightConnection();
            IPathShapeFigure figure = SelectedPathFigure();
            using (ChangeTracker.BeginTransaction())
            {
                // The last corner of the route, or the path's point before its end.
                if (connection != null && connection.CustomRoute.Points.Count > 0)
                {
                    CustomRoute route = (CustomRoute)connection.CustomRoute.Clone();
                    route.Points.RemoveAt(route.Points.Count - 1);
                    connection.CustomRoute = route;
                }
                else if (figure != null && figure.Points.Count > 2)
                {
                    LocalContainer.Resolve<PathShapeService>().DeleteCollectionPoints(new[] { figure.Points[figure.Points.Count - 2] });
                }
            }
            UpdateCommands();
        }

        public bool RemovePointIsEnabled()
        {
            // Enabled when RemovePoint has something to remove: a straight connection with route
            // points, or a path figure with more than two points.
            return !IsReadOnly && (SelectedStraightConnection()?.CustomRoute.Points.Count > 0 || SelectedPathFigure()?.Points.Count > 2);
        }

        #endregion
    }
}
