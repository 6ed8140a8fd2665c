/*
 * Abstract base for a drawing document model. The constructor builds a per-document
 * LocalContainer, fills it with change-tracking, selection, adorner, in-place editing, snapping,
 * drop and clipboard services, and registers the model itself under its view, document and tool
 * interfaces. Tools are created lazily against that container, and selection-bound formatting
 * properties come from two SelectionPropertyService instances. Each [Command] method is paired
 * with an IsEnabled predicate, most of which read IsReadOnly and the onlyDrawingsInSelection flag.
 * That flag, the selection properties and the contextual tools are refreshed from the selection's
 * SelectionChanged event, while the change tracker's StateChanged event refreshes the undo and
 * redo commands and the title and re-validates the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;
using System.Windows.Media;

namespace Belrelio.Drawing.UI
{
    public abstract partial class DocumentModelBase : NavigationModel, IViewService, IToolServies, IDocumentModel
    {
        #region Fields (12) 

        /// <summary>
        /// Backing fields for the four lazily built tools. Each stays null until its property
        /// getter first runs, and every tool is constructed with LocalContainer.
        /// </summary>
        SelectTool selectTool;
        PanTool panTool;
        DynamicZoomTool dynamicZoomTool;
        HyperlinkTool viewerTool;
        /// <summary>
        /// Current tool, exposed through the Tool property and set by the SetTool command.
        /// </summary>
        Tool tool;
        /// <summary>
        /// Combined with the modified flag into Title by UpdateTitle.
        /// </summary>
        string documentName;
        string defaultToolboxGroupName;
        bool isReadOnly;
        /// <summary>
        /// Recomputed on every selection change. It is true only when the selection is non-empty
        /// and assignable to IDrawingElement. Most edit and arrange IsEnabled checks read it
        /// instead of re-examining the selection.
        /// </summary>
        protected bool onlyDrawingsInSelection;
        /// <summary>
        /// Contextual tool provider for the current primary selection. It is always replaced
        /// through the CurrentContextRibbonProvider setter so the old tools are hidden before the
        /// new ones are shown.
        /// </summary>
        IContextToolsProvider currentContextRibbonProvider;
        /// <summary>
        /// Tools added through RegisterTool, kept in registration order.
        /// </summary>
        readonly List<Tool> externalRegisteredTools = new List<Tool>();
        /// <summary>
        /// Pairs of element type and tool, in registration order. ResolveSpecificTool returns the
        /// first pair whose type matches, so an earlier registration for a base type wins over a
        /// later one for a derived type.
        /// </summary>
        readonly List<Tuple<Type, Tool>> specificTools = new List<Tuple<Type, Tool>>();

        #endregion 

        #region Constructors (1) 

        /// <summary>
        /// Order matters here. The change tracker is created and registered first, so every service
        /// built afterwards with LocalContainer is created after it exists, and both
        /// SelectionPropertyService instances can be handed it directly.
        /// </summary>
        public DocumentModelBase(Belrelio.IContainer container)
            : base(container)
        {
            // Serialization comes from the shared container passed in. Everything below is created
            // per document and registered in LocalContainer.
            SerializationService = Container.Resolve<SerializationService>();
            LocalContainer = new Container(Container);
            // StateChanged is wired so undo/redo availability, the title and selection validity
            // follow every tracked change.
            ChangeTracker = LocalContainer.RegisterInstance<ChangeTracker>(typeof(ChangeTracker), new ChangeTracker()) ;
            ChangeTracker.StateChanged += ChangeTracker_StateChanged;
            AdornersService = LocalContainer.RegisterInstance<AdornersService>(typeof(AdornersService), new AdornersService(LocalContainer));
            InplaceEditorService = LocalContainer.RegisterInstance<InplaceEditorService>(typeof(InplaceEditorService), new InplaceEditorService(LocalContainer)) ;
            SelectionService = LocalContainer.RegisterInstance<SelectionService>(typeof(SelectionService), new SelectionService());
            // Validate marks selected items that are no longer acceptable, and SelectionChanged
            // refreshes everything that depends on the selection.
            SelectionService.SelectionChanged +=SelectionService_SelectionChanged;
            SelectionService.Validate += SelectionService_Validate;
            // Registered under the ISnapService key, while the property keeps the concrete
            // SnapService type.
            SnapService = LocalContainer.RegisterInstance<SnapService>(typeof(ISnapService), new SnapService(LocalContainer));
            // A composite drop service built from a toolbox drop service and a style drop service,
            // exposed as a single IDropService.
            DropService = LocalContainer.RegisterInstance<IDropService>(typeof(IDropService), new CompositeDropService(new IDropService[]
            {
                new ToolboxDropService(LocalContainer),
                new StyleDropService(LocalContainer)
            }));
            // SelectionProperties is fed the expanded property sources from
            // UpdateSelectionProperties, and DirectSelectionProperties the raw selection. Both
            // record edits through the same change tracker.
            SelectionProperties = new SelectionPropertyService();
            SelectionProperties.ChangeTracker = ChangeTracker;
            DirectSelectionProperties = new SelectionPropertyService();
            DirectSelectionProperties.ChangeTracker = ChangeTracker;
            ClipboardService = LocalContainer.RegisterInstance<ClipboardService>(typeof(ClipboardService), new ClipboardService(LocalContainer));

            // The model registers itself under three interfaces, so objects built from
            // LocalContainer can reach it through any of them.
            LocalContainer.RegisterInstance<IViewService>(typeof(IViewService), this);
            LocalContainer.RegisterInstance<IDocumentModel>(typeof(IDocumentModel), this);
            LocalContainer.RegisterInstance<IToolServies>(typeof(IToolServies), this);
            LocalContainer.RegisterInstance<ISmartTagService>(typeof(ISmartTagService), new DocumentSmartTagService(this));
            // Resolved from the shared container, not from LocalContainer.
            ViewSettings = Container.Resolve<IViewSettings>();
        }

        #endregion 

        #region Properties (42) 

        /// <summary>
        /// Created on first read and reused afterwards.
        /// </summary>
        public SelectTool SelectTool
        {
            get
            {
                if (selectTool == null)
                {
                    selectTool = new SelectTool(LocalContainer);
                }
                return selectTool;
            }
        }
        
        public PanTool PanTool
        {
            get
            {
                if (panTool == null)
                {
                    panTool = new PanTool(LocalContainer);
                }
                return panTool;
            }
        }
        
        public DynamicZoomTool DynamicZoomTool
        {
            get
            {
                if (dynamicZoomTool == null)
                {
                    dynamicZoomTool = new DynamicZoomTool(LocalContainer);
                }
                return dynamicZoomTool;
            }
        }
        
        /// <summary>
        /// The hyperlink tool wraps its own new PanTool, a separate instance from the one the
        /// PanTool property returns.
        /// </summary>
        public HyperlinkTool ViewerTool
        {
            get
            {
                if (viewerTool == null)
                {
                    viewerTool = new HyperlinkTool(new PanTool(LocalContainer), LocalContainer);
                }
                return viewerTool;
            }
        }

        #region Services (12) 

        /// <summary>
        /// Per-document container created in the constructor from the shared one. Tools, services
        /// and resolvers in this class use it.
        /// </summary>
        public Container LocalContainer { get; private set; }

        public ChangeTracker ChangeTracker { get; private set; }

        public SelectionService SelectionService { get; private set; }

        public SelectionPropertyService SelectionProperties { get; private set; }

        public SelectionPropertyService DirectSelectionProperties { get; private set; }

        public SerializationService SerializationService { get; private set; }

        public AdornersService AdornersService { get; private set; }

        public InplaceEditorService InplaceEditorService { get; private set; }

        public SnapService SnapService { get; private set; }

        public IDropService DropService { get; private set; }

        public ClipboardService ClipboardService { get; private set; }

        public IViewSettings ViewSettings { get; private set; }

        #endregion 

        #region IViewService Members

        /// <summary>
        /// The setter raises PropertyChanged("Tool") only when the value actually changes, so
        /// setting the same tool again is silent.
        /// </summary>
        public Tool Tool
        {
            get { return tool; }
            set
            {
                if (tool != value)
                {
                    tool = value;
                    RaisePropertyChanged("Tool");
                }
            }
        }

        /// <summary>
        /// Explicit IViewService member that hands out the derived class's PageView.
        /// </summary>
        View IViewService.View
        {
            get { return PageView; }
        }

        public IViewSurface ViewSurface { get; set; }

        #endregion

        /// <summary>
        /// On change, the setter raises PropertyChanged and then calls UpdateTitle, so Title picks
        /// up the new name straight away.
        /// </summary>
        public string DocumentName
        {
            get
            {
                return documentName;
            }

            set
            {
                if (documentName != value)
                {
                    documentName = value;
                    RaisePropertyChanged("DocumentName");
                    UpdateTitle();
                }
            }
        }
        
        public string DefaultToolboxGroupName
        {
            get
            {
                return defaultToolboxGroupName;
            }

            set
            {
                if (defaultToolboxGroupName != value)
                {
                    defaultToolboxGroupName = value;
                    RaisePropertyChanged("DefaultToolboxGroupName");
                }
            }
        }

        /// <summary>
        /// Supplied by derived classes. Validate casts PageView.Element to
        /// ICompositeDrawingElement, and Insert adds to PageView's root element.
        /// </summary>
        public abstract ElementView PageView { get; protected set; }

        public abstract bool SupportsMultiplePages { get; set; }

        public abstract IStyleProvider Theme { get; }

        /// <summary>
        /// The setter is protected, so only this class and subclasses can lock the document. Nearly
        /// every IsEnabled check returns false while it is true.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            protected set
            {
                if (isReadOnly != value)
                {
                    isReadOnly = value;
                    RaisePropertyChanged("IsReadOnly");
                }
            }
        }

        /// <summary>
        /// Read from ChangeTracker.IsModified on every call rather than stored.
        /// </summary>
        public bool IsDocumentModified
        {
            get
            {
                return ChangeTracker.IsModified;
            }
        }
 

        /// <summary>
        /// Appends an asterisk while the tracker reports changes, e.g. name "Plan" becomes Title
        /// "Plan*" after an edit and "Plan" again once IsModified is false. Called on rename and on
        /// every tracker state change.
        /// </summary>
        void UpdateTitle()
        {
            Title = DocumentName + (IsDocumentModified ? "*" : "");
        }

        #region Selection properties (16) 

        /// <summary>
        /// Each read calls GetProperty with a lambda over a capability interface (here
        /// ISupportFill). The interface in the lambda decides which selected sources the property
        /// applies to.
        /// </summary>
        public SelectionProperty<FillPattern> FillProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportFill S) => S.Fill);
            }
        }

        public SelectionProperty<FillPattern> StrokeProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportStroke S) => S.Stroke);
            }
        }
                      
        public SelectionProperty<LinePattern> StrokePatternProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportStroke S) => S.StrokePattern);
            }
        }

        public SelectionProperty<double> StrokeWidthProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportStroke S) => S.StrokeWidth);
            }
        }

        public SelectionProperty<double> OpacityProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportOpacity S) => S.Opacity);
            }
        }

        public SelectionProperty<string> FontFamilyProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportText S) => S.FontFamily);
            }
        }
        
        public SelectionProperty<double> FontSizeProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportText S) => S.FontSize);
            }
        }

        /// <summary>
        /// A calculated property over ISupportText. Reading converts FontSize from
        /// MeasureUnit.DefaultUnit to points, writing converts a point value back to the default
        /// unit before storing it. The last argument names FontSize, the member both lambdas read
        /// and write.
        /// </summary>
        public SelectionProperty<double> FontSizeInPointsProperty
        {
            get
            {
                return SelectionProperties.GetCalculatedProperty<double, ISupportText>("FontSizeInPoints", 
                    s => MeasureUnit.DefaultUnit.ConvertTo(MeasureUnit.Point, s.FontSize),
                    (s, value) => s.FontSize = MeasureUnit.Point.ConvertTo(MeasureUnit.DefaultUnit, value),
                    "FontSize");
            }
        }
        
        public SelectionProperty<bool> IsBoldProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportText S) => S.IsBold);
            }
        }
        
        public SelectionProperty<bool> IsItalicProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportText S) => S.IsItalic);
            }
        }

        public SelectionProperty<bool> IsSketchProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportSketch S) => S.IsSketch);
            }
        }

        public SelectionProperty<FillPattern> TextFillProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportTextFill S) => S.TextFill);
            }
        }
        
        public SelectionProperty<FillPattern> TextBackgroundProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportTextBackground S) => S.TextBackground);
            }
        }
        
        public SelectionProperty<TextAlign> TextAlignmentProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportTextAlign S) => S.TextAlignment);
            }
        }

        public SelectionProperty<VAlign> VerticalAlignmentProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportVerticalAlign S) => S.VerticalAlignment);
            }
        }

        public SelectionProperty<LineCap> StartCapProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportCaps S) => S.StartCap);
            }
        }

        public SelectionProperty<LineCap> EndCapProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportCaps S) => S.EndCap);
            }
        }

        public SelectionProperty<ElementHyperlink> HyperlinkProperty
        {
            get
            {
                return SelectionProperties.GetProperty((ISupportHyperlink S) => S.Hyperlink);
            }
        }

        #endregion 

        /// <summary>
        /// A calculated property over StyledAutomated. The setter runs StyleHelper.ResetToStyle on
        /// the element while it still carries its old StyleName, then assigns the new name.
        /// ApplyStyle goes through this setter.
        /// </summary>
        public SelectionProperty<string> StyleNameProperty
        {
            get
            {
                return SelectionProperties.GetCalculatedProperty<string, StyledAutomated>("StyleName",
                    s => s.StyleName, 
                    (s,value) => {
                        StyleHelper.ResetToStyle(s);
                        s.StyleName = value; }, "StyleName");
            }
        }

        #endregion
        #region Methods (82) 

        /// <summary>
        /// Two passes mark selected items as invalid. The first compares each drawing element with
        /// every later one in the selection and marks the earlier item when either is an ancestor
        /// of the other. For example, selection [group G, child C] marks G, while [C, G] marks C.
        /// The second pass marks any drawing element no longer found in the page's element tree,
        /// such as one removed by an undo.
        /// </summary>
        void SelectionService_Validate(object sender, ValidateSelectionEventArgs e)
        {
            for (int i = 0; i < SelectionService.Selection.Count; i++)
            {
                IDrawingElement item = SelectionService.Selection[i] as IDrawingElement;
                if (item != null)
                {
                    for (int j = SelectionService.Selection.Count - 1; j > i; j--)
                    {
                        IDrawingElement other = SelectionService.Selection[j] as IDrawingElement;
                        if (other != null)
                        {
                            // Both directions are tested, so the argument order of IsAncestorOf
                            // does not matter. Only the item at index i is added, never the later
                            // one.
                            if (DrawingTreeHelper.IsAncestorOf(other, item) || DrawingTreeHelper.IsAncestorOf(item, other))
                                e.InvalidItems.Add(item);
                        }
                    }
                }
            }

            foreach (var item in this.SelectionService.Selection)
            {
                IDrawingElement element = item as IDrawingElement;
                // Requires PageView.Element to be an ICompositeDrawingElement. The cast throws
                // otherwise.
                if (element != null)
                    if (!DrawingTreeHelper.ContainsInTree(((ICompositeDrawingElement)this.PageView.Element).Elements, element))
                        e.InvalidItems.Add(element);
            }
        }

        /// <summary>
        /// Builds the property sources for SelectionProperties. A drawing element whose design-time
        /// behaviour provides custom property sources is replaced by those sources. Every other
        /// item, including non-drawing selections such as a style opened by EditStyle, is passed
        /// through unchanged.
        /// </summary>
        void UpdateSelectionProperties()
        {
            List<object> propertySources = new List<object>();
            foreach (var item in SelectionService.Selection)
            {
                IDrawingElement element = item as IDrawingElement;
                if (element != null && Container.Resolve<IDesignTimeBehaviour>(element).ProvidesCustomPropertySources)
                {
                    foreach (object source in Container.Resolve<IDesignTimeBehaviour>(element).GetCustomPropertySources())
                    {
                        propertySources.Add(source);
                    }
                }
                else
                {
                    propertySources.Add(item);
                }
            }
            // Expanded sources go to SelectionProperties, the unexpanded selection to
            // DirectSelectionProperties.
            SelectionProperties.Select(propertySources);
            DirectSelectionProperties.Select(SelectionService.Selection);
        }

        /// <summary>
        /// Replaces the page view's zoom with a fit-to-width mode. ZoomToPage does the same with
        /// fit-in-window.
        /// </summary>
        [Command]
        public void ZoomToWidth()
        {
            PageView.Zoom = new Zoom(ZoomMode.FitInWidth);
        }

        [Command]
        public void ZoomToPage()
        {
            PageView.Zoom = new Zoom(ZoomMode.FitInWindow);
        }

        #region Edit (17) 

        /// <summary>
        /// Undo and Redo call the tracker directly. Their IsEnabled checks also return false while
        /// the document is read-only, even when the tracker could undo or redo.
        /// </summary>
        [Command]
        public void Undo()
        {
            ChangeTracker.Undo();
        }

        #region UndoIsEnabled
        public bool UndoIsEnabled()
        {
            return !IsReadOnly && ChangeTracker.CanUndo;
        }

        #endregion

        [Command]
        public void Redo()
        {
            ChangeTracker.Redo();
        }

        #region RedoIsEnabled
        public bool RedoIsEnabled()
        {
            return !IsReadOnly && ChangeTracker.CanRedo;
        }

        #endregion

        [Command]
        public void SetTool(Tool tool)
        {
            Tool = tool;
        }

        /// <summary>
        /// The command re-checks ClipboardService.CanDelete at run time and shows a message instead
        /// of acting when it fails.
        /// </summary>
        [Command]
        public void Delete()
        {
            if (ClipboardService.CanDelete())
                ClipboardService.Delete();
            else
                UI.ShowMessage("Can't delete current selection");
        }

        #region DeleteIsEnabled
        /// <summary>
        /// Delete, Cut, Copy, PasteInPlace, PasteFormat and Duplicate all share this condition:
        /// writable document and a non-empty, all-drawing selection.
        /// </summary>
        public bool DeleteIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection;
        }

        #endregion

        /// <summary>
        /// Cut needs both the delete and the copy checks to pass.
        /// </summary>
        [Command]
        public void Cut()
        {
            if (ClipboardService.CanDelete() && ClipboardService.CanCopy())
                ClipboardService.Cut();
            else
                UI.ShowMessage("Can't cut current selection");
        }

        #region CutIsEnabled
        public bool CutIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection;
        }

        #endregion

        [Command]
        public void Copy()
        {
            if (ClipboardService.CanCopy())
                ClipboardService.Copy();
            else
                UI.ShowMessage("Can't copy current selection");
        }

        #region CopyIsEnabled
        public bool CopyIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection;
        }

        #endregion

        [Command]
        public void Paste()
        {
            ClipboardService.Paste();
        }

        #region PasteIsEnabled
        /// <summary>
        /// Unlike the other clipboard checks, this one ignores the selection, so Paste stays
        /// available with nothing selected.
        /// </summary>
        public bool PasteIsEnabled()
        {
            return !IsReadOnly;
        }

        #endregion

        [Command]
        public void PasteInPlace()
        {
            ClipboardService.PasteInPlace();
        }

        #region PasteInPlaceIsEnabled
        public bool PasteInPlaceIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection;
        }

        #endregion

        [Command]
        public void PasteFormat()
        {
            ClipboardService.PasteFormat();
        }

        #region PasteFormatIsEnabled
        public bool PasteFormatIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection;
        }

        #endregion

        [Command]
        public void Duplicate()
        {
            if (ClipboardService.CanCopy())
                ClipboardService.Duplicate(20);
            else
                UI.ShowMessage("Can't duplicate current selection");
        }

        #region DuplicateIsEnabled
        public bool DuplicateIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection;
        }

        #endregion

        #endregion 

        #region Arrange (15) 

        #region ZOrder (6) 

        /// <summary>
        /// Each z-order command runs inside a using transaction, so the whole move is one undo step
        /// closed even on an exception. Cast&lt;IDrawingElement&gt; throws on a non-drawing item,
        /// which the IsEnabled check rules out through onlyDrawingsInSelection.
        /// </summary>
        [Command]
        public void MoveBackwards()
        {
            using (ChangeTracker.BeginTransaction())
            {
                ZOrderOperations.MoveBackwards(this.SelectionService.Selection.Cast<IDrawingElement>(), 1);
            }
            // Called after the transaction is disposed so the z-order checks see the new order,
            // e.g. an element that has reached the back disables MoveBackwards.
            UpdateCommands();
        }

        #region MoveBackwardsIsEnabled
        public bool MoveBackwardsIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection && 
                ZOrderOperations.CanMoveBackwards(this.SelectionService.Selection.Cast<IDrawingElement>());
        }

        #endregion

        [Command]
        public void MoveForwards()
        {
            using (ChangeTracker.BeginTransaction())
            {
                ZOrderOperations.MoveForwards(this.SelectionService.Selection.Cast<IDrawingElement>(), 1);
            }
            UpdateCommands();
        }

        #region MoveForwardsIsEnabled
        public bool MoveForwardsIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection && 
                ZOrderOperations.CanMoveForwards(this.SelectionService.Selection.Cast<IDrawingElement>());
        }

        #endregion

        [Command]
        public void PutToBack()
        {
            using (ChangeTracker.BeginTransaction())
            {
                ZOrderOperations.PutToBack(this.SelectionService.Selection.Cast<IDrawingElement>());
            }
            UpdateCommands();
        }

        #region PutToBackIsEnabled
        /// <summary>
        /// PutToBack shares CanMoveBackwards with MoveBackwards, and MoveToFront shares
        /// CanMoveForwards with MoveForwards.
        /// </summary>
        public bool PutToBackIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection && 
                ZOrderOperations.CanMoveBackwards(this.SelectionService.Selection.Cast<IDrawingElement>());
        }

        #endregion

        [Command]
        public void MoveToFront()
        {
            using (ChangeTracker.BeginTransaction())
            {
                ZOrderOperations.MoveToFront(this.SelectionService.Selection.Cast<IDrawingElement>());
            }
            UpdateCommands();
        }

        #region MoveToFrontIsEnabled
        public bool MoveToFrontIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection &&
                ZOrderOperations.CanMoveForwards(this.SelectionService.Selection.Cast<IDrawingElement>());
        }

        #endregion

        #endregion 

#region Align (6) 

        /// <summary>
        /// Shared by the align and make-same-size checks. Needs at least two selected drawing
        /// elements in a writable document.
        /// </summary>
        bool AlignIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection && this.SelectionService.Selection.Count > 1;
        }

        /// <summary>
        /// The fraction passed to Align places elements along the direction: 0, 0.5 and 1 for left,
        /// center and right, and the same values vertically for top, middle and bottom.
        /// </summary>
        [Command]
        public void AlignLeft()
        {
            using (ChangeTracker.BeginTransaction())
            {
                AlignOperations.Align(this.SelectionService.Selection.Cast<IDrawingElement>(), Direction.Horizontal, 0, LocalContainer);
            }
        }

        #region AlignLeftIsEnabled
        public bool AlignLeftIsEnabled()
        {
            return AlignIsEnabled();
        }

        #endregion
        
        [Command]
        public void AlignCenter()
        {
            using (ChangeTracker.BeginTransaction())
            {
                AlignOperations.Align(this.SelectionService.Selection.Cast<IDrawingElement>(), Direction.Horizontal, 0.5, LocalContainer);
            }
        }

        #region AlignCenterIsEnabled
        public bool AlignCenterIsEnabled()
        {
            return AlignIsEnabled();
        }

        #endregion

        [Command]
        public void AlignRight()
        {
            using (ChangeTracker.BeginTransaction())
            {
                AlignOperations.Align(this.SelectionService.Selection.Cast<IDrawingElement>(), Direction.Horizontal, 1, LocalContainer);
            }
        }

        #region AlignRightIsEnabled
        public bool AlignRightIsEnabled()
        {
            return AlignIsEnabled();
        }

        #endregion

        [Command]
        public void AlignTop()
        {
            using (ChangeTracker.BeginTransaction())
            {
                AlignOperations.Align(this.SelectionService.Selection.Cast<IDrawingElement>(), Direction.Vertical, 0, LocalContainer);
            }
        }

        #region AlignTopIsEnabled
        public bool AlignTopIsEnabled()
        {
            return AlignIsEnabled();
        }

        #endregion

        [Command]
        public void AlignMiddle()
        {
            using (ChangeTracker.BeginTransaction())
            {
                AlignOperations.Align(this.SelectionService.Selection.Cast<IDrawingElement>(), Direction.Vertical, 0.5, LocalContainer);
            }
        }

        #region AlignMiddleIsEnabled
        public bool AlignMiddleIsEnabled()
        {
            return AlignIsEnabled();
        }

        #endregion

        [Command]
        public void AlignBottom()
        {
            using (ChangeTracker.BeginTransaction())
            {
                AlignOperations.Align(this.SelectionService.Selection.Cast<IDrawingElement>(), Direction.Vertical, 1, LocalContainer);
            }
        }

        #region AlignBottomIsEnabled
        public bool AlignBottomIsEnabled()
        {
            return AlignIsEnabled();
        }

        #endregion

#endregion 

        #region Resize (3) 

        /// <summary>
        /// The two flags select width and height: (true, true) for size, (true, false) for width,
        /// (false, true) for height.
        /// </summary>
        [Command]
        public void MakeSameSize()
        {
            using (ChangeTracker.BeginTransaction())
            {
                AlignOperations.MakeSameSize(this.SelectionService.Selection.Cast<IDrawingElement>(), true, true, LocalContainer);
            }
        }

        #region MakeSameSizeIsEnabled
        public bool MakeSameSizeIsEnabled()
        {
            return AlignIsEnabled();
        }

        #endregion

        [Command]
        public void MakeSameWidth()
        {
            using (ChangeTracker.BeginTransaction())
            {
                AlignOperations.MakeSameSize(this.SelectionService.Selection.Cast<IDrawingElement>(), true, false, LocalContainer);
            }
        }

        #region MakeSameWidthIsEnabled
        public bool MakeSameWidthIsEnabled()
        {
            return AlignIsEnabled();
        }

        #endregion

        [Command]
        public void MakeSameHeight()
        {
            using (ChangeTracker.BeginTransaction())
            {
                AlignOperations.MakeSameSize(this.SelectionService.Selection.Cast<IDrawingElement>(), false, true, LocalContainer);
            }
        }

        #region MakeSameHeightIsEnabled
        public bool MakeSameHeightIsEnabled()
        {
            return AlignIsEnabled();
        }

        #endregion

        #endregion 

        #region Transform (11) 

        /// <summary>
        /// Needs one or more selected items, all assignable to IDrawingElement. It checks the
        /// selection directly rather than reading onlyDrawingsInSelection.
        /// </summary>
        public bool TransformIsEnabled()
        {
            return SelectionService.Selection.Count > 0 && SelectionService.IsAssignable(typeof(IDrawingElement));
        }

        /// <summary>
        /// The rotate commands differ only in the angle in degrees passed to
        /// GraphLayoutEngine.RotateTransform, in steps of 45 from 45 to 315. Each runs in its own
        /// transaction.
        /// </summary>
        [Command]
        public void Rotate45Transform()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.RotateTransform(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer, 45);
            }
        }

        #region Rotate45Transform
        public bool Rotate45TransformIsEnabled()
        {
            return TransformIsEnabled();
        }

        #endregion

        [Command]
        public void Rotate90Transform()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.RotateTransform(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer, 90);
            }
        }

        #region Rotate90Transform
        public bool Rotate90TransformIsEnabled()
        {
            return TransformIsEnabled();
        }

        #endregion

        [Command]
        public void Rotate135Transform()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.RotateTransform(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer, 135);
            }
        }

        #region Rotate135Transform
        public bool Rotate135TransformIsEnabled()
        {
            return TransformIsEnabled();
        }

        #endregion

        [Command]
        public void Rotate180Transform()
        {

            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.RotateTransform(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer, 180);
            }
        }

        #region Rotate180Transform
        public bool Rotate180TransformIsEnabled()
        {
            return TransformIsEnabled();
        }

        #endregion

        [Command]
        public void Rotate225Transform()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.RotateTransform(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer, 225);
            }
        }

        #region Rotate225Transform
        public bool Rotate225TransformIsEnabled()
        {
            return TransformIsEnabled();
        }

        #endregion

        [Command]
        public void Rotate270Transform()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.RotateTransform(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer, 270);
            }
        }

        #region Rotate270Transform
        public bool Rotate270TransformIsEnabled()
        {
            return TransformIsEnabled();
        }

        #endregion

        [Command]
        public void Rotate315Transform()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.RotateTransform(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer, 315);
            }
        }
        #region Rotate315Transform
        public bool Rotate315TransformIsEnabled()
        {
            return TransformIsEnabled();
        }

        #endregion

        [Command]
        public void HorizontalFlipTransform()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.HorizontalFlipTransform(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        #region HorizontalFlipTransform
        public bool HorizontalFlipTransformIsEnabled()
        {
            return TransformIsEnabled();
        }

        #endregion

        [Command]
        public void VerticalFlipTransform()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.VerticalFlipTransform(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        #region VerticalFlipTransform
        public bool VerticalFlipTransformIsEnabled()
        {
            return TransformIsEnabled();
        }

        #endregion

        #endregion 

        #region Distribute (11) 

        /// <summary>
        /// Distribution needs at least three selected drawing elements, one more than alignment.
        /// </summary>
        public bool DistributedIsEnabled()
        {
            return SelectionService.Selection.Count > 2 && SelectionService.IsAssignable(typeof(IDrawingElement));
        }

        [Command]
        public void HorizontalLeftDistribute()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.HorizontalLeftDistribute(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        #region HorizontalLeftDistributeIsEnabled
        public bool HorizontalLeftDistributeIsEnabled()
        {
            return DistributedIsEnabled();
        }

        #endregion

        [Command]
        public void HorizontalRightDistribute()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.HorizontalRightDistribute(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        #region HorizontalRightDistributeIsEnabled
        public bool HorizontalRightDistributeIsEnabled()
        {
            return DistributedIsEnabled();
        }

        #endregion

        [Command]
        public void HorizontalCenterDistribute()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.HorizontalCenterDistribute(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        #region HorizontalCenterDistributeIsEnabled
        public bool HorizontalCenterDistributeIsEnabled()
        {
            return DistributedIsEnabled();
        }

        #endregion

        [Command]
        public void HorizontalJagDistribute()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.HorizontalJagDistribute(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        #region HorizontalJagDistributeIsEnabled
        public bool HorizontalJagDistributeIsEnabled()
        {
            return DistributedIsEnabled();
        }

        #endregion

        [Command]
        public void VerticalTopDistribute()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.VerticalTopDistribute(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        #region VerticalTopDistributeIsEnabled
        public bool VerticalTopDistributeIsEnabled()
        {
            return DistributedIsEnabled();
        }

        #endregion

        [Command]
        public void VerticalBottomDistribute()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.VerticalBottomDistribute(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        #region VerticalBottomDistributeIsEnabled
        public bool VerticalBottomDistributeIsEnabled()
        {
            return DistributedIsEnabled();
        }

        #endregion

        [Command]
        public void VerticalCenterDistribute()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.VerticalCenterDistribute(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        #region VerticalCenterDistributeIsEnabled
        public bool VerticalCenterDistributeIsEnabled()
        {
            return DistributedIsEnabled();
        }

        #endregion

        [Command]
        public void VerticalJagDistribute()
        {
            using (ChangeTracker.BeginTransaction())
            {
                GraphLayoutEngine.VerticalJagDistribute(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        #region VerticalJagDistributeIsEnabled
        public bool VerticalJagDistributeIsEnabled()
        {
            return DistributedIsEnabled();
        }

        #endregion

        #endregion 

        #region Group (6)

        /// <summary>
        /// Re-checks the selection, then groups and selects the new group inside one explicit
        /// transaction, so undo removes the grouping and the selection change together.
        /// </summary>
        [Command]
        public void Group()
        {
            if (this.SelectionService.Selection.Count > 0 && this.SelectionService.IsAssignable(typeof(IDrawingElement)))
            {
                this.ChangeTracker.BeginTransaction();
                var group = CreateEmptyGroup();
                GroupOperations.Group(this.SelectionService.Selection.Cast<IDrawingElement>(), group);
                this.SelectionService.Select(group, SelectionMode.Single);
                this.ChangeTracker.CommitTransaction();
            }
        }

        #region GroupIsEnabled
        /// <summary>
        /// Needs a subclass that enables grouping, a writable document, two or more drawing
        /// elements, and all of them sharing one parent.
        /// </summary>
        public bool GroupIsEnabled()
        {
            return !isReadOnly && IsGroupingSupported() && onlyDrawingsInSelection && this.SelectionService.Selection.Count > 1 &&
                DrawingTreeHelper.HaveSameParent(this.SelectionService.Selection.Cast<IDrawingElement>());
        }

        #endregion

        /// <summary>
        /// Requires the primary selection to be an ICompositeDrawingElement, as ensured by
        /// UngroupIsEnabled. The child list is copied before UnGroup changes the group, then those
        /// children are selected after the commit.
        /// </summary>
        [Command]
        public void Ungroup()
        {
            this.ChangeTracker.BeginTransaction();
            var group = this.SelectionService.PrimarySelection as ICompositeDrawingElement;
            var selectedElements = new List<IDrawingElement>(group.Elements);
            GroupOperations.UnGroup(group);
            this.ChangeTracker.CommitTransaction();
            this.SelectionService.SelectMany(selectedElements, SelectionMode.Single);
        }

        #region UngroupIsEnabled
        /// <summary>
        /// Layout elements of the ScrollAndPager kind are refused before any other test. Otherwise
        /// it needs exactly one selected item that is an IGroup in a writable document with
        /// grouping enabled.
        /// </summary>
        public bool UngroupIsEnabled()
        {
            if (this.SelectionService.PrimarySelection is ILayoutElement &&
                ((ILayoutElement)this.SelectionService.PrimarySelection).LayoutElementGroupKind == LayoutElementGroupKind.ScrollAndPager)
                return false;
            return !isReadOnly && IsGroupingSupported() && this.SelectionService.Selection.Count == 1 && this.SelectionService.PrimarySelection is IGroup;
        }

        /// <summary>
        /// Returns false here, which keeps Group and Ungroup disabled unless a subclass overrides
        /// it.
        /// </summary>
        protected virtual bool IsGroupingSupported()
        {
            return false;
        }

        #endregion

#endregion

        #endregion

        #region Styles (3)

        /// <summary>
        /// Does nothing when the style-name property is disabled. Otherwise the assignment runs
        /// StyleNameProperty's setter, which resets each element to its current style before
        /// setting the new name.
        /// </summary>
        [Command]
        public void ApplyStyle(AutomatedStyleBase style)
        {
            if (StyleNameProperty.IsEnabled)
                StyleNameProperty.Value = style.Name;
        }

        /// <summary>
        /// Selects the style object itself. UpdateSelectionProperties then passes it through
        /// unexpanded as a property source.
        /// </summary>
        public void EditStyle(AutomatedStyleBase style)
        {
            SelectionService.Select(style, SelectionMode.Single);
        }

        /// <summary>
        /// The foreach casts every item to StyledAutomated, so the IsAssignable check beforehand is
        /// required. All resets form one transaction.
        /// </summary>
        [Command]
        public void ResetToStyle()
        {
            if (SelectionService.Selection.Count > 0 && SelectionService.IsAssignable(typeof(StyledAutomated)))
            {
                ChangeTracker.BeginTransaction();
                foreach (StyledAutomated item in SelectionService.Selection)
                {
                    StyleHelper.ResetToStyle(item);
                }
                ChangeTracker.CommitTransaction();
            }
        }

        #region ResetToStyleIsEnabled
        public bool ResetToStyleIsEnabled()
        {
            return SelectionService.IsAssignable(typeof(StyledAutomated));
        }

        #endregion
        #endregion

        /// <summary>
        /// Refreshes Undo and Redo by command name and updates the title for the modified marker.
        /// It then forces validation so items an undo or redo removed from the tree get flagged.
        /// </summary>
        void ChangeTracker_StateChanged(object sender, EventArgs e)
        {
            Commands.UpdateCommand("Undo");
            Commands.UpdateCommand("Redo");
            UpdateTitle();
            ValidateSelection();
        }

        void ValidateSelection()
        {
            SelectionService.ForceValidate();
        }

        /// <summary>
        /// The old contextual tools are cleared first, then the flag, selection properties and
        /// commands are refreshed. A new provider is resolved only when the primary selection is a
        /// drawing element and the whole selection is assignable to the primary's runtime type,
        /// e.g. two elements of the same class.
        /// </summary>
        void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            onlyDrawingsInSelection = !SelectionService.IsEmpty && SelectionService.IsAssignable(typeof(IDrawingElement));
            CurrentContextRibbonProvider = null;
            UpdateSelectionProperties();
            UpdateCommands();
            if (SelectionService.Selection.Count > 0 && SelectionService.PrimarySelection is IDrawingElement &&
                SelectionService.IsAssignable(SelectionService.PrimarySelection.GetType()))
            {
                CurrentContextRibbonProvider = LocalContainer.Resolve<IContextToolsProvider>(SelectionService.PrimarySelection);
            }
        }

        /// <summary>
        /// The setter hides the old provider's tools and shows the new one's only while the
        /// document is active. Activate and Deactivate handle the switch when activity changes.
        /// </summary>
        IContextToolsProvider CurrentContextRibbonProvider
        {
            get
            {
                return currentContextRibbonProvider;
            }
            set
            {
                if (currentContextRibbonProvider != null && IsActive)
                    currentContextRibbonProvider.HideContextTools();
                currentContextRibbonProvider = value;
                if (currentContextRibbonProvider != null && IsActive)
                    currentContextRibbonProvider.ShowContextTools();
            }
        }


        /// <summary>
        /// Returns true to allow closing when there are no tracked changes. Otherwise the result of
        /// the confirmation prompt decides.
        /// </summary>
        protected override bool OnClosing()
        {
            return !ChangeTracker.IsModified || UI.Confirm("Document not saved. All changes will be lost");
        }

        #region ToolServices (7) 

        /// <summary>
        /// Takes the first object the toolbox item creates and places it near the middle of the
        /// view. Half the render size, e.g. (400, 300) for an 800x600 view, is converted to model
        /// coordinates, moved back by (100, 100), snapped, and passed to the element's initializer.
        /// The element is then added to the root and selected.
        /// </summary>
        public void Insert(ToolboxItem item)
        {
            IDrawingElement element = item.Create(LocalContainer)[0] as IDrawingElement;
            IInitializer initializer = Container.Resolve<IInitializer>(element);
            Vector2D point = PageView.ToModel((Vector2D)PageView.UIElement.RenderSize / 2) - new Vector2D(100, 100);
            initializer.Drop(SnapService.SnapPoint(point));
            PageView.GetRootElement().Elements.Add(element);
            SelectionService.Select(element, SelectionMode.Single);
        }

        /// <summary>
        /// Precondition: CanReplace is true, so the primary selection is a single StyledAutomated
        /// element. Links and style are moved to the new element first. Bounds are captured before
        /// the old element leaves its parent, and the new one is inserted at the same index so its
        /// z-order is kept. The bounds are then reapplied, all inside one transaction.
        /// </summary>
        public void Replace(ToolboxItem item)
        {
            ChangeTracker.BeginTransaction();
            IDrawingElement element = SelectionService.PrimarySelection as IDrawingElement;
            IDrawingElement newElement = item.Create(LocalContainer)[0] as IDrawingElement;
            ConnectionHelper.RedirectLinks(element as IConnectable, newElement as IConnectable);
            StyleHelper.CopyStyle(element as StyledAutomated, newElement as StyledAutomated);
            Container.Resolve<IDesignTimeBehaviour>(element).OnReplace(newElement);

            var bounds = LocalContainer.Resolve<ITransformer>(element).GetLogicalBounds();
            var layer = element.Parent;
            var index = layer.Elements.IndexOf(element);
            layer.Elements.Remove(element);
            layer.Elements.Insert(index, newElement);
            LocalContainer.Resolve<ITransformer>(newElement).SetLogicalBounds(bounds);
            ChangeTracker.CommitTransaction();
            SelectionService.Select(newElement, SelectionMode.Single);
        }

        /// <summary>
        /// Accepts only a single StyledAutomated selection and a PrototypeToolboxItem. The
        /// element's design-time behaviour decides from the prototype's runtime type.
        /// </summary>
        public bool CanReplace(ToolboxItem item)
        {
            if (SelectionService.Selection.Count != 1 || !(SelectionService.PrimarySelection is StyledAutomated))
                return false;
            PrototypeToolboxItem prototypeItem = item as PrototypeToolboxItem;
            if (prototypeItem == null)
                return false;

            return Container.Resolve<IDesignTimeBehaviour>(SelectionService.PrimarySelection).CanBeReplacedWith(prototypeItem.Prototype.GetType());
        }

        #endregion 

        /// <summary>
        /// Base activation runs first, then the current contextual tools are shown. Deactivate
        /// mirrors this by hiding them before the base runs.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            if (currentContextRibbonProvider != null)
                currentContextRibbonProvider.ShowContextTools();
        }

        protected override void Deactivate()
        {
            if (currentContextRibbonProvider != null)
                currentContextRibbonProvider.HideContextTools();
            base.Deactivate();
        }

        #region ToolsRegistrator (3)

        public void RegisterTool(Tool externalTool)
        {
            externalRegisteredTools.Add(externalTool);
        }

        public void RegisterSpecificTool<T>(Tool specificTool) where T : IDrawingElement
        {
            specificTools.Add(new Tuple<Type, Tool>(typeof(T), specificTool));
        }

        /// <summary>
        /// Returns the tool of the first registered type the element is an instance of, or null
        /// when none matches. For example, with a base type registered before a derived one, a
        /// derived element gets the base type's tool.
        /// </summary>
        public Tool ResolveSpecificTool(IDrawingElement element)
        {
            foreach (Tuple<Type, Tool> item in specificTools)
            {
                if (item.Item1.IsInstanceOfType(element))
                    return item.Item2;
            }
            return null;
        }
        
        #endregion

        #endregion

        #region IDocumentModel Members


        /// <summary>
        /// Explicit IDocumentModel member that exposes the base class's SubModels.
        /// </summary>
        Belrelio.SubModelCollection IDocumentModel.SubModels
        {
            get { return base.SubModels; }
        }

        #endregion
    }
}
