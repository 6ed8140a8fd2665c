/*
 * Serves as the base view model for one drawing document. The constructor builds a per-document
 * child container holding its own change tracker, selection, snapping, drop, clipboard and
 * selection-behaviour services, and exposes editing commands that act on the current selection. A
 * selection change recomputes several things in turn: whether only drawings are selected, the
 * aggregated property values shown for the selection, the enabled state of commands, and the list
 * of fills used in the document. A change-tracker state change marks the document modified,
 * refreshes undo and redo, revalidates the selection and flags the fill list stale. Subclasses
 * supply the pages, the drawing view model, the theme and grouping support.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Belrelio.Drawing.UI
{
    /// <summary>
    /// Abstract base that owns the per-document service container and routes toolbar and ribbon
    /// commands to those services. Most command methods have a companion method with the same name
    /// plus "IsEnabled" that decides whether the command is offered.
    /// </summary>
    public abstract class DocumentModelBase : CompositeViewModel, IViewService, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts true, and the change-tracker handler sets it true again on every state change.
        /// This class only ever sets it to true, so clearing it is left to whoever reads it.
        /// </summary>
        public bool IsStateModified { get; set; } = true;

        /// <summary>
        /// Created lazily by the PanTool and ZoomTool getters and then reused.
        /// </summary>
        PanTool panTool;
        ZoomTool zoomTool;
        /// <summary>
        /// Null until Tool is first assigned.
        /// </summary>
        Tool tool;

        string title;
        string documentName;
        string defaultToolboxGroupName;
        bool isReadOnly;
        bool isModified;

        /// <summary>
        /// Starts true so the first UpdateDocumentFills call walks the pages. The change-tracker
        /// handler sets it true, and UpdateDocumentFills clears it after a walk, so selection
        /// changes between edits skip the walk.
        /// </summary>
        bool needsUpdateDocumentFills = true;

        /// <summary>
        /// Recomputed on every selection change. It is true when the selection is non-empty and
        /// SelectionService.IsAssignable reports IDrawingElement. Most IsEnabled checks below read
        /// it instead of querying the selection again.
        /// </summary>
        protected bool onlyDrawingsInSelection;
        IContextToolsProvider currentContextRibbonProvider;

        public DocumentModelBase(IContainer container)
            : base(container)
        {
            // Resolved from the shared parent container, not from LocalContainer, so it is not a
            // per-document instance.
            SerializationService = Container.Resolve<SerializationService>();

            // Services registered below go into this child container, so each document keeps its
            // own tracker, selection and clipboard handling while still being built from the
            // shared Container.
            LocalContainer = new Container(Container);

            // Created first because both SelectionPropertyService instances below are handed this
            // tracker, and its StateChanged handler drives the modified flag and undo state.
            ChangeTracker = LocalContainer.RegisterInstance<ChangeTracker>(typeof(ChangeTracker), new ChangeTracker());
            ChangeTracker.StateChanged += ChangeTracker_StateChanged;

            SelectionService = LocalContainer.RegisterInstance<SelectionService>(typeof(SelectionService), new SelectionService());
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;
            // The Validate handler marks nested or detached elements as invalid selection items.
            SelectionService.Validate += SelectionService_Validate;

            // Registered under the ISnapService key, while the property keeps the concrete
            // SnapService type.
            SnapService = LocalContainer.RegisterInstance<SnapService>(typeof(ISnapService), new SnapService(LocalContainer));

            // The composite wraps two drop handlers, passed in this order: toolbox items, then
            // images.
            DropService = LocalContainer.RegisterInstance<CompositeDropService>(typeof(IDropService),
                new CompositeDropService(new IDropService[]
                {
                    new ToolboxDropService(LocalContainer),
                    new ImageDropService(LocalContainer),
                }));

            // Two property services share one tracker. SelectionProperties receives the expanded
            // selection (custom property sources, or default values when nothing is selected).
            // DirectSelectionProperties receives the raw selected items.
            SelectionProperties = new SelectionPropertyService();
            SelectionProperties.ChangeTracker = ChangeTracker;
            DirectSelectionProperties = new SelectionPropertyService();
            DirectSelectionProperties.ChangeTracker = ChangeTracker;

            // Registered under the ClipboardService key so that LocalContainer resolves that type
            // to this standard implementation.
            ClipboardService = LocalContainer.RegisterInstance<StandardClipboardService>(typeof(ClipboardService), new StandardClipboardService(LocalContainer));
            ClipboardProvider = Container.Resolve<IClipboardProvider>();
            // CleanUp removes this subscription. Until then the shared provider keeps calling
            // ClipboardChanged on this document.
            ClipboardProvider.ClipboardChanged.Subscribe(ClipboardChanged);

            // Registering the document itself lets services resolved from LocalContainer reach it
            // through IViewService.
            LocalContainer.RegisterInstance<DocumentModelBase>(typeof(IViewService), this);

            // Registered last, after every other per-document service is already in
            // LocalContainer.
            SelectionBehaviourService = LocalContainer.RegisterInstance<SelectionBehaviourService>(typeof(SelectionBehaviourService), new SelectionBehaviourService(LocalContainer));
        }

        /// <summary>
        /// UpdateDocumentFills walks every page returned here, not just the page in view.
        /// </summary>
        abstract protected IEnumerable<ICompositeDrawingElement> GetAllPages();

        public abstract void Update();

        /// <summary>
        /// Overrides should call this base method so the clipboard subscription made in the
        /// constructor is released.
        /// </summary>
        public virtual void CleanUp()
        {
            ClipboardProvider.ClipboardChanged.Unsubscribe(ClipboardChanged);
        }

        public PanTool PanTool
        {
            // Builds the tool against LocalContainer on first access and returns the same instance
            // afterwards. ZoomTool below follows the same pattern.
            get
            {
                if (panTool == null)
                {
                    panTool = new PanTool(LocalContainer);
                }
                return panTool;
            }
        }

        public ZoomTool ZoomTool
        {
            get
            {
                if (zoomTool == null)
                {
                    zoomTool = new ZoomTool(LocalContainer);
                }
                return zoomTool;
            }
        }

        public Container LocalContainer { get; private set; }

        public ChangeTracker ChangeTracker { get; private set; }

        public SelectionService SelectionService { get; private set; }

        public SelectionPropertyService SelectionProperties { get; private set; }

        public SelectionPropertyService DirectSelectionProperties { get; private set; }

        public SerializationService SerializationService { get; private set; }

        public SnapService SnapService { get; private set; }

        public IDropService DropService { get; private set; }

        public ClipboardService ClipboardService { get; private set; }

        public IClipboardProvider ClipboardProvider { get; private set; }

        public SelectionBehaviourService SelectionBehaviourService { get; private set; }

        public Tool Tool
        {
            get { return tool; }
            // Assigning the current tool again does nothing. A different value must be non-null,
            // so null throws only when it would replace something. The old tool is switched off
            // before the new one is switched on, so two tools are never on together. The view is
            // then redrawn if one exists.
            set
            {
                if (tool != value)
                {
                    if (value == null)
                        throw new ArgumentNullException();

                    if (tool != null)
                        tool.SwitchOff();

                    tool = value;
                    tool.SwitchOn();
                    RaisePropertyChanged("Tool");
                    if (ViewModel.DrawingView != null)
                    {
                        ViewModel.DrawingView.InvalidateView();
                    }
                }
            }
        }

        public string Title
        {
            get { return title; }
            // Derived value: only UpdateTitle assigns it, whenever DocumentName or
            // IsDocumentModified changes.
            private set
            {
                if (title != value)
                {
                    title = value;
                    RaisePropertyChanged("Title");
                }
            }
        }

        public string DocumentName
        {
            get { return documentName; }
            // A new name also rebuilds Title, which raises its own change notification.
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
            get { return defaultToolboxGroupName; }
            set
            {
                if (defaultToolboxGroupName != value)
                {
                    defaultToolboxGroupName = value;
                    RaisePropertyChanged("DefaultToolboxGroupName");
                }
            }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            // Subclasses set this. Most IsEnabled checks below return false while it is true.
            protected set
            {
                if (isReadOnly != value)
                {
                    isReadOnly = value;
                    RaisePropertyChanged("IsReadOnly");
                }
            }
        }

        public bool IsDocumentModified
        {
            get { return isModified; }
            // The change-tracker handler sets this to true on every state change, including undo
            // and redo. This class never sets it back to false.
            set
            {
                if (isModified != value)
                {
                    isModified = value;
                    UpdateTitle();
                    RaisePropertyChanged("IsDocumentModified");
                }
            }
        }

        abstract public DrawingViewModel ViewModel
        {
            get;
            protected set;
        }

        public abstract bool SupportsMultiplePages
        {
            get; set;
        }

        public abstract IStyleProvider Theme
        {
            get;
        }

        /// <summary>
        /// Appends an asterisk while the document is modified. For example, the name "Plan" with
        /// unsaved changes gives the title "Plan*".
        /// </summary>
        void UpdateTitle()
        {
            Title = DocumentName + ((IsDocumentModified) ? "*" : "");
        }

        /// <summary>
        /// Forwarded from the tracker. The change-tracker handler raises a "CanRedo" notification,
        /// because the tracker does not notify through this object.
        /// </summary>
        public bool CanRedo
        {
            get { return ChangeTracker.CanRedo; }
        }

        /// <summary>
        /// Read through DirectSelectionProperties, so visibility and locking act on the selected
        /// elements themselves, never on their custom property sources or on default values.
        /// </summary>
        public SelectionProperty<bool> IsVisibleProperty
        {
            get { return DirectSelectionProperties.GetProperty<bool, IDrawingElement>(e => e.IsVisible); }
        }

        public SelectionProperty<bool> IsLockedProperty
        {
            get { return DirectSelectionProperties.GetProperty<bool, IDrawingElement>(e => e.IsLocked); }
        }

        /// <summary>
        /// The properties from here on, unless they use DirectSelectionProperties, go through
        /// SelectionProperties. That means they also work on default values when nothing is
        /// selected, and on custom property sources of selected elements.
        /// </summary>
        public SelectionProperty<FillPattern> FillProperty
        {
            get { return SelectionProperties.GetProperty<FillPattern, ISupportFill>(s => s.Fill); }
        }

        public SelectionProperty<FillPattern> StrokeProperty
        {
            get { return SelectionProperties.GetProperty<FillPattern, ISupportStroke>(s => s.Stroke); }
        }

        public SelectionProperty<LinePattern> StrokePatternProperty
        {
            get { return SelectionProperties.GetProperty<LinePattern, ISupportStroke>(s => s.StrokePattern); }
        }

        public SelectionProperty<double> StrokeWidthProperty
        {
            get { return SelectionProperties.GetProperty<double, ISupportStroke>(s => s.StrokeWidth); }
        }

        public SelectionProperty<double> OpacityProperty
        {
            get { return SelectionProperties.GetProperty<double, ISupportOpacity>(s => s.Opacity); }
        }

        public SelectionProperty<string> FontFamilyProperty
        {
            get
            {
                // The writer sets the element-wide family. For text that also carries per-run
                // formatting, it strips the family from that formatting and then compacts the
                // result, so the element value is not overridden by run-level values. Empty or
                // null formatting is left untouched.
                return SelectionProperties.GetCalculatedProperty<string, ISupportText>(nameof(ISupportText.FontFamily), s => s.FontFamily, (s, value) =>
                {
                    s.FontFamily = value;
                    var e = s as IEditableTextWithFormat;
                    if (e != null
                        && !TextFormat.IsEmptyOrNull(e.TextFormat))
                        e.TextFormat = TextFormat.OptimizeFormat(TextFormat.RemoveFontFamily(e.TextFormat));
                }, nameof(ISupportText.FontFamily));
            }
        }

        public SelectionProperty<double> FontSizeInPointsProperty
        {
            get
            {
                // The font size is stored in MeasureUnit.DefaultUnit but shown in points. Reading
                // converts DefaultUnit to Point, and writing converts the entered value back. The
                // property is named "FontSizeInPoints", but the change-notification key is
                // FontSize.
                return SelectionProperties.GetCalculatedProperty<double, ISupportText>("FontSizeInPoints", s => MeasureUnit.DefaultUnit.ConvertTo(MeasureUnit.Point, s.FontSize),
                    (s, value) =>
                    {
                        s.FontSize = MeasureUnit.Point.ConvertTo(MeasureUnit.DefaultUnit, value);
                        var e = s as IEditableTextWithFormat;
                        if (e != null
                        && !TextFormat.IsEmptyOrNull(e.TextFormat))
                            e.TextFormat = TextFormat.OptimizeFormat(TextFormat.RemoveFontSize(e.TextFormat));
                    }, nameof(ISupportText.FontSize));
            }
        }

        public SelectionProperty<bool> IsBoldProperty
        {
            // Same pattern as the font family: setting bold on the element also removes bold from
            // any per-run text format, so the new value shows across all the text. Italic,
            // underline and strikethrough below work the same way.
            get { return SelectionProperties.GetCalculatedProperty<bool, ISupportText>(nameof(ISupportText.IsBold), s => s.IsBold, (s, value) =>
            {
                s.IsBold = value;
                var e = s as IEditableTextWithFormat;
                if (e != null
                && !TextFormat.IsEmptyOrNull(e.TextFormat))
                    e.TextFormat = TextFormat.OptimizeFormat(TextFormat.RemoveBold(e.TextFormat));
            }, nameof(ISupportText.IsBold)); }
        }

        public SelectionProperty<bool> IsItalicProperty
        {
            // Italic follows the bold pattern, removing italic from per-run formatting.
            get { return SelectionProperties.GetCalculatedProperty<bool, ISupportText>(nameof(ISupportText.IsItalic), s => s.IsItalic, (s, value) =>
            {
                s.IsItalic = value;
                var e = s as IEditableTextWithFormat;
                if (e != null
                && !TextFormat.IsEmptyOrNull(e.TextFormat))
                    e.TextFormat = TextFormat.OptimizeFormat(TextFormat.RemoveItalic(e.TextFormat));
            }, nameof(ISupportText.IsItalic)); }
        }

        public SelectionProperty<bool> IsUnderlineProperty
        {
            // Underline follows the bold pattern, removing underline from per-run formatting.
            get { return SelectionProperties.GetCalculatedProperty<bool, ISupportText>(nameof(ISupportText.IsUnderline), s => s.IsUnderline, (s, value) =>
            {
                s.IsUnderline = value;
                var e = s as IEditableTextWithFormat;
                if (e != null
                && !TextFormat.IsEmptyOrNull(e.TextFormat))
                    e.TextFormat = TextFormat.OptimizeFormat(TextFormat.RemoveUnderline(e.TextFormat));
            }, nameof(ISupportText.IsUnderline)); }
        }

        public SelectionProperty<bool> IsStrikeThroughProperty
        {
            // Strikethrough follows the bold pattern, removing strikethrough from per-run
            // formatting.
            get { return SelectionProperties.GetCalculatedProperty<bool, ISupportText>(nameof(ISupportText.IsStrikeThrough), s => s.IsStrikeThrough, (s, value) =>
            {
                s.IsStrikeThrough = value;
                var e = s as IEditableTextWithFormat;
                if (e != null
                && !TextFormat.IsEmptyOrNull(e.TextFormat))
                    e.TextFormat = TextFormat.OptimizeFormat(TextFormat.RemoveStrikeThrough(e.TextFormat));
            }, nameof(ISupportText.IsStrikeThrough)); }
        }

        public SelectionProperty<bool> IsSketchProperty
        {
            get { return SelectionProperties.GetProperty<bool, ISupportSketch>(s => s.IsSketch); }
        }

        public SelectionProperty<FillPattern> TextFillProperty
        {
            get { return SelectionProperties.GetProperty<FillPattern, ISupportTextFill>(s => s.TextFill); }
        }

        public SelectionProperty<FillPattern> TextBackgroundProperty
        {
            get { return SelectionProperties.GetProperty<FillPattern, ISupportTextBackground>(s => s.TextBackground); }
        }

        public SelectionProperty<TextAlign> TextAlignmentProperty
        {
            get { return SelectionProperties.GetProperty<TextAlign, ISupportTextAlign>(s => s.TextAlignment); }
        }

        public SelectionProperty<VAlign> VerticalAlignmentProperty
        {
            get { return SelectionProperties.GetProperty<VAlign, ISupportVerticalAlign>(s => s.VerticalAlignment); }
        }

        public SelectionProperty<LineCap> StartCapProperty
        {
            get { return SelectionProperties.GetProperty<LineCap, ISupportCaps>(s => s.StartCap); }
        }

        public SelectionProperty<LineCap> EndCapProperty
        {
            get { return SelectionProperties.GetProperty<LineCap, ISupportCaps>(s => s.EndCap); }
        }

        public SelectionProperty<Hyperlink> HyperlinkProperty
        {
            get
            {
                // An element links either to a hyperlink or to another drawing element, not both.
                // Setting a hyperlink clears the element link, and a null value is stored as
                // Hyperlink.Empty.
                return DirectSelectionProperties.GetCalculatedProperty<Hyperlink, ISupportHyperlink>(nameof(ISupportHyperlink.Hyperlink), s => s.Hyperlink, (s, h) =>
                {
                    s.Hyperlink = h ?? Hyperlink.Empty;
                    s.HyperlinkElement = null;
                }, nameof(ISupportHyperlink.Hyperlink));
            }
        }

        public SelectionProperty<IDrawingElement> HyperlinkElementProperty
        {
            get
            {
                // The reverse of the hyperlink writer: linking to an element empties the
                // hyperlink. Setting null therefore clears both kinds of link, which
                // ClearHyperlink relies on.
                return DirectSelectionProperties.GetCalculatedProperty<IDrawingElement, ISupportHyperlink>(nameof(ISupportHyperlink.HyperlinkElement), s => s.HyperlinkElement, (s, e) =>
                {
                    s.Hyperlink = Hyperlink.Empty;
                    s.HyperlinkElement = e;
                }, nameof(ISupportHyperlink.HyperlinkElement));
            }
        }

        public SelectionProperty<string> StyleNameProperty
        {
            get
            {
                return SelectionProperties.GetCalculatedProperty<string, StyledAutomated>(nameof(StyledAutomated.StyleName), s => s.StyleName, (s, value) =>
                {
                    // The reset runs while the old style name is still set, so local overrides are
                    // dropped before the new style name takes effect.
                    StyleHelper.ResetToStyle(s);
                    s.StyleName = value;
                }, nameof(StyledAutomated.StyleName));
            }
        }

        public SelectionProperty<bool> IsClosedProperty
        {
            get { return SelectionProperties.GetProperty<bool, IPathShape>(s => s.IsClosed); }
        }

        [Command]
        public void ZoomToWidth()
        {
            // Each zoom command brackets its change between StartViewManipulation and
            // EndViewManipulation, so the view sees the change as one manipulation.
            ViewModel.StartViewManipulation(true);
            ViewModel.Zoom = new Zoom(ZoomMode.FitHorizontal);
            ViewModel.EndViewManipulation();
        }

        [Command]
        public void ZoomToPage()
        {
            ViewModel.StartViewManipulation(true);
            ViewModel.Zoom = new Zoom(ZoomMode.FitPage);
            ViewModel.EndViewManipulation();
        }

        [Command]
        public void ZoomToActual()
        {
            ViewModel.StartViewManipulation(true);
            // Zooms about the centre of the client area. The display scale 1.0 is converted to the
            // view model's internal zoom value first.
            ViewModel.ChangeZoom(ViewModel.ClientSize / 2, ViewModel.FromDisplayZoomScale(1.0));
            ViewModel.EndViewManipulation();
        }

        [Command]
        public void ZoomIn()
        {
            ViewModel.StartViewManipulation(true);
            ViewModel.ZoomIn();
            ViewModel.EndViewManipulation();
        }

        [Command]
        public void ZoomOut()
        {
            ViewModel.StartViewManipulation(true);
            ViewModel.ZoomOut();
            ViewModel.EndViewManipulation();
        }

        [Command]
        public void Undo()
        {
            // The command itself checks only the tracker. UndoIsEnabled additionally blocks undo
            // in read-only documents.
            if (ChangeTracker.CanUndo)
                ChangeTracker.Undo();
        }

        public bool UndoIsEnabled()
        {
            return !IsReadOnly && ChangeTracker.CanUndo;
        }

        [Command]
        public void Redo()
        {
            if (ChangeTracker.CanRedo)
                ChangeTracker.Redo();
        }

        public bool RedoIsEnabled()
        {
            return !IsReadOnly && ChangeTracker.CanRedo;
        }

        [Command]
        public void SetTool(Tool tool)
        {
            Tool = tool;
        }

        [Command]
        public void ClearHyperlink()
        {
            // Setting the linked element to null also resets Hyperlink to Empty through the
            // property's writer, removing both kinds of link.
            HyperlinkElementProperty.Value = null;
        }

        public bool ClearHyperlinkIsEnabled()
        {
            return HyperlinkElementProperty.IsEnabled;
        }

        #region clipboard

        [Command]
        public void Delete()
        {
            // DeleteIsEnabled only checks read-only state and selection type, while the service's
            // own CanDelete is checked here at run time.
            if (ClipboardService.CanDelete())
                ClipboardService.Delete();
        }

        public bool DeleteIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection; // cannot delete empty selection
        }

        [Command]
        public void Cut()
        {
            if (ClipboardService.CanDelete() && ClipboardService.CanCopy())
                ClipboardService.Cut();
        }

        public bool CutIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection; // cannot cut empty selection
        }

        [Command]
        public void Copy()
        {
            if (ClipboardService.CanCopy())
                ClipboardService.Copy();
        }

        public bool CopyIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection; // cannot copy empty selection
        }

        [Command]
        public void Paste()
        {
            // The command itself has no guard. It is offered only when PasteIsEnabled finds data
            // of any type on the clipboard.
            ClipboardService.Paste();
        }

        public bool PasteIsEnabled()
        {
            return !IsReadOnly && ClipboardProvider.GetDataType() != ClipboardDataType.None;
        }

        [Command]
        public void PasteInPlace()
        {
            ClipboardService.PasteInPlace();
        }

        public bool PasteInPlaceIsEnabled()
        {
            return !IsReadOnly && ClipboardProvider.GetDataType() != ClipboardDataType.None;
        }

        [Command]
        public void PasteFormat()
        {
            ClipboardService.PasteFormat();
        }

        public bool PasteFormatIsEnabled()
        {
            // Paste-format needs a drawing selection to receive the format, and clipboard data of
            // the Drawing type, not just any data.
            return !IsReadOnly && onlyDrawingsInSelection && ClipboardProvider.GetDataType() == ClipboardDataType.Drawing;
        }

        [Command]
        public void Duplicate()
        {
            if (ClipboardService.CanCopy())
                ClipboardService.Duplicate(20.0);
        }

        public bool DuplicateIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection; // cannot copy empty selection
        }

        #endregion

        #region z-order

        [Command]
        public void MoveBackwards()
        {
            // Disposing the transaction closes it, so the whole reorder undoes as one step.
            // UpdateCommands runs afterwards so the forward and backward commands reflect the new
            // order. The other three z-order commands follow the same pattern.
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                ZOrderUtilities.MoveBackwards(SelectionService.Selection.Cast<IDrawingElement>());
            }
            UpdateCommands();
        }

        public bool MoveBackwardsIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection && ZOrderUtilities.CanMoveBackwards(SelectionService.Selection.Cast<IDrawingElement>());
        }

        [Command]
        public void MoveForwards()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                ZOrderUtilities.MoveForwards(SelectionService.Selection.Cast<IDrawingElement>());
            }
            UpdateCommands();
        }

        public bool MoveForwardsIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection && ZOrderUtilities.CanMoveForwards(SelectionService.Selection.Cast<IDrawingElement>());
        }

        [Command]
        public void PutToBack()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                ZOrderUtilities.PutToBack(SelectionService.Selection.Cast<IDrawingElement>());
            }
            UpdateCommands();
        }

        public bool PutToBackIsEnabled()
        {
            // Reuses the one-step check: an element that can move back at all can be put to the
            // back.
            return !IsReadOnly && onlyDrawingsInSelection && ZOrderUtilities.CanMoveBackwards(SelectionService.Selection.Cast<IDrawingElement>());
        }

        [Command]
        public void MoveToFront()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                ZOrderUtilities.MoveToFront(SelectionService.Selection.Cast<IDrawingElement>());
            }
            UpdateCommands();
        }

        public bool MoveToFrontIsEnabled()
        {
            // Reuses the one-step forward check in the same way as PutToBackIsEnabled.
            return !IsReadOnly && onlyDrawingsInSelection && ZOrderUtilities.CanMoveForwards(SelectionService.Selection.Cast<IDrawingElement>());
        }

        #endregion

        #region align

        /// <summary>
        /// Shared by every align and same-size command. They need at least two drawings: one
        /// selected element gives false, two give true.
        /// </summary>
        private bool AlignIsEnabled()
        {
            return !IsReadOnly && onlyDrawingsInSelection && SelectionService.Selection.Count > 1;
        }

        [Command]
        public void AlignLeft()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                // The three horizontal commands differ only in the fraction passed here, 0, 0.5
                // and 1. The vertical ones pass the same fractions with Direction.Vertical.
                AlignOperations.Align(SelectionService.Selection.Cast<IDrawingElement>(), Direction.Horizontal, 0, LocalContainer);
            }
        }

        public bool AlignLeftIsEnabled()
        {
            return AlignIsEnabled();
        }

        [Command]
        public void AlignCenter()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                AlignOperations.Align(SelectionService.Selection.Cast<IDrawingElement>(), Direction.Horizontal, 0.5, LocalContainer);
            }
        }

        public bool AlignCenterIsEnabled()
        {
            return AlignIsEnabled();
        }

        [Command]
        public void AlignRight()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                AlignOperations.Align(SelectionService.Selection.Cast<IDrawingElement>(), Direction.Horizontal, 1, LocalContainer);
            }
        }

        public bool AlignRightIsEnabled()
        {
            return AlignIsEnabled();
        }

        [Command]
        public void AlignTop()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                AlignOperations.Align(SelectionService.Selection.Cast<IDrawingElement>(), Direction.Vertical, 0, LocalContainer);
            }
        }

        public bool AlignTopIsEnabled()
        {
            return AlignIsEnabled();
        }

        [Command]
        public void AlignMiddle()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                AlignOperations.Align(SelectionService.Selection.Cast<IDrawingElement>(), Direction.Vertical, 0.5, LocalContainer);
            }
        }

        public bool AlignMiddleIsEnabled()
        {
            return AlignIsEnabled();
        }

        [Command]
        public void AlignBottom()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                AlignOperations.Align(SelectionService.Selection.Cast<IDrawingElement>(), Direction.Vertical, 1, LocalContainer);
            }
        }

        public bool AlignBottomIsEnabled()
        {
            return AlignIsEnabled();
        }

        [Command]
        public void MakeSameSize()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                // The two flags select width and height. MakeSameWidth passes true, false and
                // MakeSameHeight passes false, true.
                AlignOperations.MakeSameSize(SelectionService.Selection.Cast<IDrawingElement>(), true, true, LocalContainer);
            }
        }

        public bool MakeSameSizeIsEnabled()
        {
            return AlignIsEnabled();
        }

        [Command]
        public void MakeSameWidth()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                AlignOperations.MakeSameSize(SelectionService.Selection.Cast<IDrawingElement>(), true, false, LocalContainer);
            }
        }

        public bool MakeSameWidthIsEnabled()
        {
            return AlignIsEnabled();
        }

        [Command]
        public void MakeSameHeight()
        {
            using (var transaction = ChangeTracker.BeginTransaction())
            {
                AlignOperations.MakeSameSize(SelectionService.Selection.Cast<IDrawingElement>(), false, true, LocalContainer);
            }
        }

        public bool MakeSameHeightIsEnabled()
        {
            return AlignIsEnabled();
        }


        [Command]
        public void SetTextAlign(TextAlign align)
        {
            // Goes through TextAlignmentProperty, so the change follows the same path as editing
            // alignment in the properties pane.
            TextAlignmentProperty.Value = align;
        }

        #endregion

        #region flip and distribute

        public bool TransformIsEnabled()
        {
            // Flips need at least one selected item assignable to IDrawingElement. Unlike the
            // commands above, it does not look at IsReadOnly.
            return SelectionService.Selection.Count > 0 && SelectionService.IsAssignable(typeof(IDrawingElement));
        }

        [Command]
        public void HorizontalFlipTransform()
        {
            // The layout engine works on the whole selection inside one transaction, so a flip
            // undoes as one step.
            using (ChangeTracker.BeginTransaction())
            {
                Connections.GraphLayoutEngine.HorizontalFlipTransform(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        public bool HorizontalFlipTransformIsEnabled()
        {
            return TransformIsEnabled();
        }

        [Command]
        public void VerticalFlipTransform()
        {
            using (ChangeTracker.BeginTransaction())
            {
                Connections.GraphLayoutEngine.VerticalFlipTransform(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        public bool VerticalFlipTransformIsEnabled()
        {
            return TransformIsEnabled();
        }

        public bool DistributedIsEnabled()
        {
            // Distribution needs three or more elements. For example, two selected drawings give
            // false and three give true.
            return SelectionService.Selection.Count > 2 && SelectionService.IsAssignable(typeof(IDrawingElement));
        }

        [Command]
        public void HorizontalCenterDistribute()
        {
            using (ChangeTracker.BeginTransaction())
            {
                Connections.GraphLayoutEngine.HorizontalCenterDistribute(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        public bool HorizontalCenterDistributeIsEnabled()
        {
            return DistributedIsEnabled();
        }

        [Command]
        public void VerticalCenterDistribute()
        {
            using (ChangeTracker.BeginTransaction())
            {
                Connections.GraphLayoutEngine.VerticalCenterDistribute(SelectionService.Selection.Cast<IDrawingElement>(), LocalContainer);
            }
        }

        public bool VerticalCenterDistributeIsEnabled()
        {
            return DistributedIsEnabled();
        }

        #endregion

        #region grouping

        [Command]
        public void Group()
        {
            // Uses explicit Begin/Commit calls rather than a using block. CreateEmptyGroup comes
            // from the subclass, GroupUtilities moves the selected elements from the root into it,
            // and the group is then added to the selection inside the same transaction.
            if (SelectionService.Selection.Count > 0 && SelectionService.IsAssignable(typeof(IDrawingElement)))
            {
                ChangeTracker.BeginTransaction();
                ICompositeDrawingElement group = CreateEmptyGroup();
                GroupUtilities.Group(ViewModel.GetRootElement(), SelectionService.Selection.Cast<IDrawingElement>(), group);
                SelectionService.Select(group, SelectionMode.Add);
                ChangeTracker.CommitTransaction();
            }
        }

        public bool GroupIsEnabled()
        {
            // Besides read-only state, grouping requires subclass support and at least two
            // drawings.
            return !isReadOnly && IsGroupingSupported()
                && onlyDrawingsInSelection
                && SelectionService.Selection.Count > 1;
        }

        [Command]
        public void Ungroup()
        {
            // The children are copied into a new list before UnGroup runs, so they can be selected
            // after the group is dissolved. The selection is changed only after the commit.
            ChangeTracker.BeginTransaction();
            ICompositeDrawingElement grouping = SelectionService.PrimarySelection as ICompositeDrawingElement;
            List<IDrawingElement> newSelection = new List<IDrawingElement>(grouping.Elements);
            GroupUtilities.UnGroup(grouping);
            ChangeTracker.CommitTransaction();
            SelectionService.SelectMany(newSelection, SelectionMode.Add);
        }

        public bool UngroupIsEnabled()
        {
            // Non-groups and groups marked Inseparable cannot be ungrouped. Otherwise exactly one
            // item must be selected.
            var group = SelectionService.PrimarySelection as IGroup;
            if (group == null || group.Inseparable)
                return false;
            return !isReadOnly && IsGroupingSupported()
                && SelectionService.Selection.Count == 1
                && SelectionService.PrimarySelection is IGroup;
        }

        /// <summary>
        /// Throws unless overridden. GroupIsEnabled only enables grouping when IsGroupingSupported
        /// returns true, so a subclass that returns true there should also override this.
        /// </summary>
        public virtual ICompositeDrawingElement CreateEmptyGroup()
        {
            throw new NotSupportedException();
        }

        protected virtual bool IsGroupingSupported()
        {
            return false;
        }

        #endregion

        [Command]
        public void ApplyStyle(AutomatedStyleBase style)
        {
            // Applies the style only when the style-name property is available for the current
            // selection. Otherwise the command does nothing.
            if (StyleNameProperty.IsEnabled)
                StyleNameProperty.Value = style.Name;
        }

        public void EditStyle(AutomatedStyleBase style)
        {
            // Adds the style object to the selection, so the selection property services pick it
            // up for editing.
            SelectionService.Select(style, SelectionMode.Add);
        }

        [Command]
        public void ResetToStyle()
        {
            if (SelectionService.Selection.Count > 0 && SelectionService.IsAssignable(typeof(StyledAutomated)))
            {
                ChangeTracker.BeginTransaction();
                // The cast in this loop depends on the IsAssignable check above, and the whole
                // reset commits as one transaction.
                foreach (StyledAutomated item in SelectionService.Selection)
                {
                    StyleHelper.ResetToStyle(item);
                }
                ChangeTracker.CommitTransaction();
            }
        }

        public bool ResetToStyleIsEnabled()
        {
            return SelectionService.IsAssignable(typeof(StyledAutomated));
        }

        /// <summary>
        /// Runs for every tracker state change, including undo and redo, so each one marks the
        /// document modified and the fill list stale.
        /// </summary>
        void ChangeTracker_StateChanged(object sender, EventArgs e)
        {
            Commands.UpdateCommand(nameof(Undo));
            Commands.UpdateCommand(nameof(Redo));
            RaisePropertyChanged("CanRedo");
            IsDocumentModified = true;
            IsStateModified = true;
            // An undo or redo can remove elements that are still selected, so the selection is
            // revalidated here.
            ValidateAfterUndoStackChanged();
            needsUpdateDocumentFills = true;
            // Elements do not invalidate themselves when a property changes, so an edit from a
            // pane (fill, style, text format) or an undo is drawn only if the view is told here.
            ViewModel?.DrawingView?.InvalidateView();
        }

        /// <summary>
        /// Only the paste commands depend on clipboard contents, so only they are refreshed.
        /// </summary>
        void ClipboardChanged(object sender, EventArgs e)
        {
            Commands.UpdateCommand(nameof(Paste));
            Commands.UpdateCommand(nameof(PasteInPlace));
            Commands.UpdateCommand(nameof(PasteFormat));
        }

        protected virtual void ValidateAfterUndoStackChanged()
        {
            // Forcing validation raises SelectionService.Validate, which the handler below
            // answers.
            SelectionService.ForceValidate();
        }

        void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            // Computed first, because UpdateCommands and the enabled checks it reaches read this
            // flag.
            onlyDrawingsInSelection = !SelectionService.IsEmpty && SelectionService.IsAssignable(typeof(IDrawingElement));
            CurrentContextRibbonProvider = null;
            UpdateSelectionProperties();
            UpdateCommands();
            // Recomputes the fill list only if a tracker change flagged it. Otherwise this returns
            // at once.
            UpdateDocumentFills();
            ViewModel?.DrawingView?.InvalidateView();
            // A context tools provider is resolved only for a drawing-element primary selection
            // whose type the selection service accepts.
            if (SelectionService.Selection.Count > 0 && SelectionService.PrimarySelection is IDrawingElement && SelectionService.IsAssignable(SelectionService.PrimarySelection.GetType()))
            {
                CurrentContextRibbonProvider = LocalContainer.Resolve<IContextToolsProvider>(SelectionService.PrimarySelection);
            }
        }

        void SelectionService_Validate(object sender, ValidateSelectionEventArgs e)
        {
            // First pass: an element is invalid if some later selected item is its ancestor or
            // descendant. Tracing the selection [G, C], where C is inside group G: at i = 0, G is
            // compared with C and marked invalid. At i = 1 there is nothing later. So the earlier
            // item of a related pair is the one marked, and an item related to several later ones
            // is added more than once.
            for (int i = 0; i < SelectionService.Selection.Count; i++)
            {
                IDrawingElement element = SelectionService.Selection[i] as IDrawingElement;
                if (element != null)
                {
                    for (int j = SelectionService.Selection.Count - 1; j > i; j--)
                    {
                        IDrawingElement cand = SelectionService.Selection[j] as IDrawingElement;
                        if (cand != null
                            && (DrawingTreeUtilities.IsAncestorOf(cand, element)
                            || DrawingTreeUtilities.IsAncestorOf(element, cand)))
                        {
                            e.InvalidItems.Add(element);
                        }
                    }
                }
            }

            // Second pass: any selected element that is no longer under the view model's current
            // root, for example one removed by undo, is marked invalid.
            foreach (var item in SelectionService.Selection)
            {
                var element = item as IDrawingElement;
                if (element != null && !DrawingTreeUtilities.ContainsInTree(ViewModel.GetRootElement().Elements, element))
                    e.InvalidItems.Add(element);
            }
        }

        void UpdateSelectionProperties()
        {
            // Elements whose design-time behaviour supplies custom property sources are replaced
            // by those sources. Other items pass through as they are. With an empty selection, the
            // default values are edited, so pane changes set defaults for new shapes.
            List<object> selections = new List<object>();
            if (!SelectionService.IsEmpty)
            {
                foreach (var item in SelectionService.Selection)
                {
                    var el = item as IDrawingElement;
                    if (el != null && Container.Resolve<IDesignTimeBehaviour>(el).ProvidesCustomPropertySources)
                    {
                        foreach (var propSource in Container.Resolve<IDesignTimeBehaviour>(el).GetCustomPropertySources())
                        {
                            selections.Add(propSource);
                        }
                    }
                    else
                    {
                        selections.Add(item);
                    }
                }
            }
            else
            {
                var values = LocalContainer.Resolve<IDefaultValuesService>();
                selections.Add(values.Values);
            }

            SelectionProperties.Select(selections);
            // This service always gets the raw selection, untouched by the expansion above.
            DirectSelectionProperties.Select(SelectionService.Selection);
        }

        IContextToolsProvider CurrentContextRibbonProvider
        {
            get { return currentContextRibbonProvider; }
            set { }
        }

        public Rectangle2D CalculateInsertBounds(ToolboxItem item)
        {
            // Builds a separate throwaway element, just to measure it. Nothing is inserted into
            // the document.
            IDrawingElement draw = item.Create(LocalContainer)[0] as IDrawingElement;
            IInitializer initializer = Container.Resolve<IInitializer>(draw);
            // Custom toolbox items skip the drop initialization at the snapped origin that other
            // items get.
            if (!(item is CustomToolboxItem))
            {
                initializer.Drop(SnapService.SnapPoint(new Vector2D(0, 0)));
            }

            Vector2D size = Container.Resolve<ITransformer>(draw).GetLogicalBounds().GetBoundingBox().Size;
            Vector2D viewSize = ViewModel.SizeToView(size);
            // Centres the view-space size in the client area. For example, a client size of 800 by
            // 600 and a view size of 100 by 50 give a rectangle at 350, 275 with size 100 by 50.
            return new Rectangle2D(ViewModel.ClientSize / 2 - viewSize / 2, viewSize);
        }

        public void Insert(ToolboxItem item)
        {
            // Sizes the element the same way as CalculateInsertBounds, but positions it in model
            // coordinates: the client-area centre is converted to the model and then shifted back
            // by half the element's size.
            IDrawingElement draw = item.Create(LocalContainer)[0] as IDrawingElement;
            IInitializer initializer = Container.Resolve<IInitializer>(draw);
            if (!(item is CustomToolboxItem))
            {
                initializer.Drop(SnapService.SnapPoint(new Vector2D(0, 0)));
            }

            Vector2D size = Container.Resolve<ITransformer>(draw).GetLogicalBounds().GetBoundingBox().Size;
            Vector2D p = ViewModel.ToModel(ViewModel.ClientSize / 2) - size / 2;
            Container.Resolve<ITransformer>(draw).Move(p);
            DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), draw);

            // The new shape alone is selected, as a drop from the toolbox selects it.
            SelectionService.Select(draw, SelectionMode.Replace);
        }

        public void Replace(ToolboxItem item)
        {
            // The old element hands over its links and style, and its behaviour is notified,
            // before the swap. The new element takes the same index in the same parent, keeping
            // its z-order, and receives the old logical bounds. All of this commits as one
            // transaction before the new element is selected.
            ChangeTracker.BeginTransaction();
            IDrawingElement element = SelectionService.PrimarySelection as IDrawingElement;
            IDrawingElement newElement = item.Create(LocalContainer)[0] as IDrawingElement;
            Connections.ConnectionHelper.RedirectLinks(element as Connections.IConnectable, newElement as Connections.IConnectable);
            StyleHelper.CopyStyle(element as StyledAutomated, newElement as StyledAutomated);
            Container.Resolve<IDesignTimeBehaviour>(element).OnReplace(newElement);

            var bounds = LocalContainer.Resolve<ITransformer>(element).GetLogicalBounds();
            var layer = element.Parent;
            var index = layer.Elements.IndexOf(element);
            layer.Elements.Remove(element);
            layer.Elements.Insert(index, newElement);
            LocalContainer.Resolve<ITransformer>(newElement).SetLogicalBounds(bounds);
            ChangeTracker.CommitTransaction();
            SelectionService.Select(newElement, SelectionMode.Replace);
        }

        public bool CanReplace(ToolboxItem item)
        {
            // Replacement needs exactly one selected styled element and a prototype toolbox item
            // whose prototype type the element's behaviour accepts.
            if (SelectionService.Selection.Count != 1 || !(SelectionService.PrimarySelection is StyledAutomated))
                return false;
            PrototypeToolboxItem prototypeItem = item as PrototypeToolboxItem;
            if (prototypeItem == null)
                return false;

            return Container.Resolve<IDesignTimeBehaviour>(SelectionService.PrimarySelection).CanBeReplacedWith(prototypeItem.Prototype.GetType());
        }

        public void UpdateDocumentFills()
        {
            // Builds a de-duplicated list of the non-transparent fills, strokes, text fills and
            // text backgrounds used across all pages. Composites are searched but not sampled
            // themselves.
            if (needsUpdateDocumentFills)
            {
                FillPattern[] newFills;
                HashSet<FillPattern> fills = new HashSet<FillPattern>();

                // Recurses into nested composites. Only leaf elements contribute fills, and each
                // leaf is checked against all four fill interfaces.
                void CollectFills(ICompositeDrawingElement composite)
                {
                    foreach (var item in composite.Elements)
                    {
                        var subComposite = item as ICompositeDrawingElement;
                        if (subComposite != null)
                        {
                            CollectFills(subComposite);
                        }
                        else
                        {
                            var si = item as ISupportFill;
                            if (si != null && !FillPattern.IsFillTransparent(si.Fill))
                            {
                                fills.Add(si.Fill);
                            }

                            var ss = item as ISupportStroke;
                            if (ss != null && !FillPattern.IsFillTransparent(ss.Stroke))
                            {
                                fills.Add(ss.Stroke);
                            }

                            var stxt = item as ISupportTextFill;
                            if (stxt != null && !FillPattern.IsFillTransparent(stxt.TextFill))
                            {
                                fills.Add(stxt.TextFill);
                            }
                            var sback = item as ISupportTextBackground;
                            if (sback != null && !FillPattern.IsFillTransparent(sback.TextBackground))
                            {
                                fills.Add(sback.TextBackground);
                            }
                        }
                    }
                }

                foreach (var page in GetAllPages())
                {
                    CollectFills(page);
                }

                // Returns true if no list exists yet, if the counts differ, or if any position
                // holds a different fill. For example, old fills [A, B] and new fills [A, B, C]
                // give true, while the same items in the same order give false and skip the
                // notification.
                bool IsChanged()
                {
                    if (DocumentFills == null || DocumentFills.Count != newFills.Length)
                        return true;
                    for (int i = 0; i < newFills.Length; i++)
                    {
                        if (DocumentFills[i] != newFills[i])
                            return true;
                    }

                    return false;
                }

                // Cleared before comparing, so selection changes that follow skip the walk until
                // the tracker flags it again.
                needsUpdateDocumentFills = false;

                // At most the first 24 distinct fills are kept. Because newFills is assigned here,
                // IsChanged must be called after this line.
                newFills = fills.Take(24).ToArray();
                if (IsChanged())
                {
                    DocumentFills = newFills;
                    RaisePropertyChanged(nameof(DocumentFills));
                }
            }
        }

        /// <summary>
        /// Null until the first UpdateDocumentFills call that computes a list.
        /// </summary>
        public IReadOnlyList<FillPattern> DocumentFills { get; private set; }

        /// <summary>
        /// Services reaching the document through IViewService get the per-document LocalContainer,
        /// not the shared parent Container.
        /// </summary>
        IContainer IViewService.Container => LocalContainer;
    }
}
