/*
 * Connects the fill editing panel to whichever fill or colour property is being edited, and keeps
 * one editor model per fill kind in step with it. Callers fill Sources with FillSource objects and
 * pick one through ShowEditor or Source. The chosen source is attached with Init, and the one it
 * replaces is detached with CleanUp. When the active source reports a change, Update refreshes the
 * cached Fill, asks every editor to refresh itself, and switches Editor to one that matches the
 * new fill. Writes to Fill go back through the source, so the cached value is refreshed only by
 * the source's change notification.
 */
using Belrelio.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belrelio.Drawing
{
    public partial class FillEditorService : Observable
    {
        /// <summary>
        /// The active source, or null until one is chosen; all access goes through Source so that
        /// Init and CleanUp stay paired.
        /// </summary>
        private FillSource source;
        /// <summary>
        /// A cached copy of Source.Fill in the form the editors work with, which can differ in type
        /// from the source's own value.
        /// </summary>
        private FillPattern fill;
        /// <summary>
        /// Set directly in the constructor and through Editor afterwards.
        /// </summary>
        private FillTypeEditorModel editor;

        public FillEditorService(IContainer container)
        {
            // Container and SelectionService are assigned before the editors are built, because
            // each editor receives the container and this service.
            Container = container;
            SelectionService = container.Resolve<SelectionService>();

            EmptyFillEditor = new EmptyFillEditorModel(container, this);
            SolidFillEditor = new SolidFillEditorModel(container, this);
            LinearFillEditor = new LinearFillEditorModel(container, this);
            RadialFillEditor = new RadialFillEditorModel(container, this);
            BitmapFillEditor = new BitmapFillEditorModel(container, this);
            HatchFillEditor = new HatchFillEditorModel(container, this);

            // The order here matters: Update falls back to the first editor in this list whose
            // IsFillType is true, so the empty editor is tried before the solid one.
            Editors = new List<FillTypeEditorModel>
            {
                EmptyFillEditor, SolidFillEditor, LinearFillEditor, RadialFillEditor, BitmapFillEditor, HatchFillEditor
            };

            // Assigned to the field rather than the property, so no change is raised and
            // IsFillType is not forced on the solid editor at start-up.
            editor = SolidFillEditor;
        }

        /// <summary>
        /// Starts empty; ShowEditor can only find entries that callers add here.
        /// </summary>
        public ObservableCollection<FillSource> Sources { get; } = new ObservableCollection<FillSource>();

        public IContainer Container { get; }

        public SelectionService SelectionService { get; }

        public FillSource Source
        {
            get { return source; }
            set
            {
                // Re-assigning the current source does nothing, so Init is not run twice on the
                // same object.
                if (source != value)
                {
                    if (source != null)
                    {
                        source.CleanUp();
                    }

                    source = value;
                    // The new value must not be null, because Init is called on it and Update then
                    // reads its Fill.
                    source.Init(this);
                    RaisePropertyChanged("Source");
                    // Update runs after Init, so a source that needs the service or the selection
                    // during Update is already attached.
                    Update();
                }
            }
        }

        public FillPattern Fill
        {
            get { return fill; }
            // Writes go to the active source only, and a Source must be chosen first; the getter
            // returns the cached value that the source's notification later refreshes through
            // Update.
            set { Source.Fill = value; }
        }

        public FillTypeEditorModel Editor
        {
            get { return editor; }
            set
            {
                if (editor != value)
                {
                    editor = value;

                    if (editor != null)
                    {
                        // Marks whichever editor is chosen, including a manual pick, as matching
                        // the current fill type.
                        editor.IsFillType = true;
                    }

                    RaisePropertyChanged("Editor");
                }
            }
        }

        public List<FillTypeEditorModel> Editors { get; }

        public EmptyFillEditorModel EmptyFillEditor { get; }

        public SolidFillEditorModel SolidFillEditor { get; }

        public LinearFillEditorModel LinearFillEditor { get; }

        public RadialFillEditorModel RadialFillEditor { get; }

        public BitmapFillEditorModel BitmapFillEditor { get; }

        public HatchFillEditorModel HatchFillEditor { get; }

        public Color DefaultStartColor
        {
            get { return Color.Black; }
        }

        public Color DefaultEndColor
        {
            get { return Color.White; }
        }

        private void Update()
        {
            // A LinearFill is stored as its multi-step form so that the linear editor always works
            // with stops, while every other fill is cached as it is.
            fill = Source.Fill is LinearFill ? (Source.Fill as LinearFill).ConvertToMultiStepLinear() : Source.Fill;
            RaisePropertyChanged("Fill");

            // All editors are refreshed before the current one is checked, so each IsFillType
            // already reflects the new fill.
            foreach (FillTypeEditorModel fillEditor in Editors)
            {
                fillEditor.Update();
            }

            // The editor is kept if it still matches; otherwise the first matching editor in list
            // order takes over, and if none matches, Editor is left unchanged.
            if (Editor == null || !Editor.IsFillType)
            {
                foreach (FillTypeEditorModel fillEditor in Editors)
                {
                    if (fillEditor.IsFillType)
                    {
                        Editor = fillEditor;
                        return;
                    }
                }
            }
        }

        public void ShowEditor(SelectionProperty<FillPattern> fillProperty)
        {
            foreach (FillSource item in Sources)
            {
                // The cast to object makes this a reference comparison, so the exact property
                // instance that a source wraps must be passed; with no match, the current source
                // stays active.
                if (item.Key == (object)fillProperty)
                {
                    Source = item;
                    return;
                }
            }
        }

        public void ShowEditor(SelectionProperty<Color> colorProperty)
        {
            foreach (FillSource item in Sources)
            {
                if (item.Key == (object)colorProperty)
                {
                    Source = item;
                    return;
                }
            }
        }

        public void ShowEditor(FillSource fillSource)
        {
            // Setting the same source again is a no-op, through the Source setter's equality
            // check.
            Source = fillSource;
        }

        /// <summary>
        /// The base for anything the editor can edit. It exposes the fill, its enabled and defined
        /// state, and a Key that ShowEditor matches against. Init and CleanUp attach it to and
        /// detach it from the service, and the space methods map points between editor coordinates
        /// and drawing coordinates.
        /// </summary>
        public abstract class FillSource : Observable
        {
            public FillSource(string displayName)
            {
                DisplayName = displayName;
            }

            public string DisplayName { get; }

            public FillEditorService Service { get; private set; }

            public abstract bool IsEnabled { get; }

            public abstract bool IsDefined { get; }

            public abstract FillPattern Fill { get; set; }

            public abstract object Key { get; }

            public virtual void Init(FillEditorService service)
            {
                Service = service;
            }

            public virtual void CleanUp()
            {
                Service = null;
            }

            /// <summary>
            /// By default, fill space and global space are the same, so points pass through
            /// unchanged.
            /// </summary>
            public virtual Vector2D ToFillSpace(Vector2D point)
            {
                return point;
            }

            public virtual Vector2D ToGlobalSpace(Vector2D point)
            {
                return point;
            }

            public virtual bool IsAbsoluteSpace
            {
                get { return false; }
            }

            /// <summary>
            /// Draws nothing by default; only sources with a fill space show their bounds.
            /// </summary>
            public virtual void DrawFillBounds(IDrawingContext context)
            {
            }
        }

        /// <summary>
        /// Wraps a fill-valued selection property and re-raises its Value, IsEnabled and IsDefined
        /// changes as Fill, IsEnabled and IsDefined.
        /// </summary>
        public class FillPropertyFillSource : FillSource
        {
            public FillPropertyFillSource(string displayName, SelectionProperty<FillPattern> property) : base(displayName)
            {
                Property = property;

                // Subscribed in the constructor, so notifications are raised even before Init;
                // Service.Update is called only while a service is attached.
                property.PropertyChanged += Property_PropertyChanged;
            }

            public SelectionProperty<FillPattern> Property { get; }

            public override object Key
            {
                // The wrapped property instance itself, compared by reference in ShowEditor.
                get { return Property; }
            }

            public override FillPattern Fill
            {
                get { return Property.Value; }
                set { Property.Value = value; }
            }

            public override bool IsEnabled
            {
                get { return Property.IsEnabled; }
            }

            public override bool IsDefined
            {
                get { return Property.IsDefined; }
            }

            public override void Init(FillEditorService service)
            {
                base.Init(service);
            }

            private void Property_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // A change to any one of the three forwarded properties also triggers a full
                // editor refresh through the attached service.
                if (e.PropertyName == "Value")
                {
                    RaisePropertyChanged("Fill");
                    if (Service != null) Service.Update();
                }

                if (e.PropertyName == "IsEnabled")
                {
                    RaisePropertyChanged("IsEnabled");
                    if (Service != null) Service.Update();
                }

                if (e.PropertyName == "IsDefined")
                {
                    RaisePropertyChanged("IsDefined");
                    if (Service != null) Service.Update();
                }
            }

            public override void CleanUp()
            {
            }
        }

        /// <summary>
        /// Presents a colour-valued property as a solid fill, so a plain colour can be edited with
        /// the fill editors.
        /// </summary>
        public sealed class ColorPropertyFillSource : FillSource
        {
            private SelectionProperty<Color> property;

            public ColorPropertyFillSource(string displayName, SelectionProperty<Color> property)
                : base(displayName)
            {
                this.property = property;
                property.PropertyChanged += Property_PropertyChanged;
            }

            public override bool IsEnabled
            {
                get { return property.IsEnabled; }
            }

            public override bool IsDefined
            {
                get { return property.IsDefined; }
            }

            public override object Key
            {
                get { return property; }
            }

            public override FillPattern Fill
            {
                get
                {
                    // A new SolidFill is built on every read, so two reads never return the same
                    // instance.
                    return new SolidFill(property.Value);
                }
                set
                {
                    // Only a solid fill carries over its colour; any other kind, for example a
                    // linear gradient, sets the property to Color.Transparent.
                    if (value is SolidFill)
                    {
                        property.Value = (value as SolidFill).Color;
                    }
                    else
                    {
                        property.Value = Color.Transparent;
                    }
                }
            }

            public override void Init(FillEditorService service)
            {
                base.Init(service);
            }

            private void Property_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Handled the same way as in the fill-property source: the change is re-raised
                // and, when attached, the service is refreshed.
                if (e.PropertyName == "Value")
                {
                    RaisePropertyChanged("Fill");
                    if (Service != null) Service.Update();
                }

                if (e.PropertyName == "IsEnabled")
                {
                    RaisePropertyChanged("IsEnabled");
                    if (Service != null) Service.Update();
                }

                if (e.PropertyName == "IsDefined")
                {
                    RaisePropertyChanged("IsDefined");
                    if (Service != null) Service.Update();
                }
            }

            public override void CleanUp()
            {
            }
        }

        public partial class RelativeFillPropertyFillSource : FillPropertyFillSource
        {
            /// <summary>
            /// One shared dashed red pen, one unit wide, used by every instance to outline the fill
            /// bounds.
            /// </summary>
            private static readonly Pen pen;
            private SelectionService selectionService;
            /// <summary>
            /// The element in the current selection that supplies fill bounds and a transform, or
            /// null when there is none; while null, the point mapping falls back to identity.
            /// </summary>
            private ISupportFillSpace fillSpace;

            static RelativeFillPropertyFillSource()
            {
                pen = new Pen(new SolidFill(Color.Red), 1, LinePattern.Dash, 0, StrokeCap.Butt, StrokeJoin.Miter);
            }

            public RelativeFillPropertyFillSource(string displayName, SelectionProperty<FillPattern> property)
                : base(displayName, property)
            {
            }

            /// <summary>
            /// The selection service is resolved and subscribed only once the source is attached,
            /// and fillSpace is computed straight away from the current selection.
            /// </summary>
            public override void Init(FillEditorService service)
            {
                base.Init(service);
                this.selectionService = service.Container.Resolve<SelectionService>();
                selectionService.SelectionChanged += SelectionService_SelectionChanged;
                UpdateSelection();
            }

            public override void CleanUp()
            {
                base.CleanUp();
                // Unsubscribes the handler added in Init, so a detached source stops tracking
                // selection changes.
                selectionService.SelectionChanged -= SelectionService_SelectionChanged;
            }

            private void UpdateSelection()
            {
                // Chooses the fill-space provider from the drawing elements in the selection and
                // ignores selected objects of other kinds.
                fillSpace = FindSpaceProvider(selectionService.Selection.OfType<IDrawingElement>());
            }

            private void SelectionService_SelectionChanged(object sender, System.EventArgs e)
            {
                UpdateSelection();
            }

            public override Vector2D ToGlobalSpace(Vector2D point)
            {
                if (fillSpace != null)
                {
                    Rectangle2D bounds = fillSpace.GetFillBounds();

                    // Maps a point given relative to the fill bounds to the drawing. With top-left
                    // (10,20), size (100,50) and point (0.5,0.5), this yields (60,45) before the
                    // fill transform is applied.
                    return fillSpace.GetFillTransform().Apply(bounds.TopLeft + point.MultiplyComponents(bounds.Size));
                }

                return base.ToGlobalSpace(point);
            }

            public override Vector2D ToFillSpace(Vector2D point)
            {
                if (fillSpace != null)
                {
                    Rectangle2D bounds = fillSpace.GetFillBounds();
                    AffineTransform transform = fillSpace.GetFillTransform();

                    // The inverse of ToGlobalSpace: undo the transform, subtract the top-left,
                    // then divide by the size; (60,45) maps back to (0.5,0.5) in the example
                    // above.
                    return (transform.Inverse().Apply(point) - bounds.TopLeft).DivideComponents(bounds.Size);
                }

                return base.ToFillSpace(point);
            }

            public override bool IsAbsoluteSpace
            {
                get { return false; }
            }

            public override void DrawFillBounds(IDrawingContext context)
            {
                if (fillSpace != null)
                {
                    Rectangle2D bounds = fillSpace.GetFillBounds();
                    AffineTransform transform = fillSpace.GetFillTransform();

                    // Transforms all four corners and builds one rectangle from them, so a rotated
                    // or skewed fill is outlined by a rectangle that encloses it.
                    Rectangle2D fillBounds = Rectangle2D.BuildByPoints(new Vector2D[]
                    {
                        transform.Apply(bounds.TopLeft), transform.Apply(bounds.TopRight),
                        transform.Apply(bounds.BottomLeft), transform.Apply(bounds.BottomRight)
                    });

                    // The rectangle is in drawing coordinates and is converted to view coordinates
                    // before it is drawn.
                    fillBounds = Service.Container.Resolve<IViewService>().ViewModel.ToView(fillBounds);

                    // Drawn with no fill brush, only the dashed outline pen.
                    context.DrawRectangle(fillBounds.Location, fillBounds.Size, 0, null, pen);
                }
            }
        }
    }
}
