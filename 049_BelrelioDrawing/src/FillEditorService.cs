/*
 * Central state for fill editing. It holds the active FillSource, a cached copy of that source's
 * fill, the per-type editor models and the active editor. Reading Fill returns the cache. Writing
 * Fill goes straight to the source, whose change handlers call Update. Update refreshes the cache,
 * notifies each editor and, if needed, switches Editor to the first editor whose type matches.
 * Sources adapt a fill property, a color property, or a fill property whose coordinates are
 * relative to a selected element's fill bounds. Source must be set before Fill is written.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Belrelio.Drawing
{
    public class FillEditorService : Observable
    {
        private FillSource source;
        private FillPattern fill;
        private FillTypeEditorModel editor;

        public FillEditorService(IContainer container)
        {
            this.Container = container;

            SelectionService = container.Resolve<SelectionService>();

            EmptyFillEditor = new EmptyFillEditorModel(container, this);
            SolidFillEditor = new SolidFillEditorModel(container, this);
            LinearFillEditor = new LinearFillEditorModel(container, this);
            RadialFillEditor = new RadialFillEditorModel(container, this);
            BitmapFillEditor = new BitmapFillEditorModel(container, this);
            HatchFillEditor = new HatchFillEditorModel(container, this);
            // Order matters: Update selects the first matching editor, so the empty editor, listed
            // before the solid one, wins for a transparent fill.
            Editors = new List<FillTypeEditorModel>
            {
                EmptyFillEditor,
                SolidFillEditor,
                LinearFillEditor,
                RadialFillEditor,
                BitmapFillEditor,
                HatchFillEditor,
            };
            // Solid is the active editor until a source sets it otherwise.
            editor = SolidFillEditor;
        }

        public IContainer Container { get; }

        public SelectionService SelectionService { get; }

        public ObservableCollection<FillSource> Sources { get; } = new ObservableCollection<FillSource>();

        public FillSource Source
        {
            get => source;
            set
            {
                // Assigning the same source again does nothing; a new source is initialized only
                // after the old one is cleaned up.
                if (source != value)
                {
                    if (source != null)
                    {
                        source.CleanUp();
                    }

                    source = value;
                    // Init runs before Update because sources such as the relative one find their
                    // selection during Init, and Update reads the new source's fill.
                    source.Init(this);
                    RaisePropertyChanged(nameof(Source));
                    Update();
                }
            }
        }

        public FillPattern Fill
        {
            get => fill;
            // The write does not touch the cached field; the cache changes only when Update runs,
            // normally from the source's property-change handler.
            set => Source.Fill = value;
        }

        public FillTypeEditorModel Editor
        {
            get => editor;
            set
            {
                if (editor != value)
                {
                    // Making an editor active sets its IsFillType to true; for typed editors this
                    // converts the current fill to that editor's type if it is another type.
                    editor = value;

                    if (editor != null)
                    {
                        editor.IsFillType = true;
                    }

                    RaisePropertyChanged(nameof(Editor));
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

        public Color DefaultStartColor => Color.Black;

        public Color DefaultEndColor => Color.White;

        private void Update()
        {
            // A plain LinearFill is cached as a MultiStepLinearFill, so editors and adorners only
            // ever see the multi-step form; other fills are cached as they are.
            fill = Source.Fill is LinearFill ? (Source.Fill as LinearFill).ConvertToMultiStepLinear() : Source.Fill;
            RaisePropertyChanged(nameof(Fill));

            foreach (var editor in Editors)
            {
                editor.Update();
            }

            // The current editor stays if it still matches; otherwise the first matching editor in
            // list order is chosen, and if none matches, Editor is left unchanged.
            if (Editor == null || !Editor.IsFillType)
            {
                foreach (var editor in Editors)
                {
                    if (editor.IsFillType)
                    {
                        Editor = editor;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sources are matched by comparing their Key with the property as object references; when
        /// none matches, the current source stays.
        /// </summary>
        public void ShowEditor(SelectionProperty<FillPattern> fillProperty)
        {
            foreach (var source in Sources)
            {
                if (source.Key == fillProperty)
                {
                    Source = source;

                    return;
                }
            }
        }

        public void ShowEditor(SelectionProperty<Color> colorProperty)
        {
            foreach (var source in Sources)
            {
                if (source.Key == colorProperty)
                {
                    Source = source;

                    return;
                }
            }
        }

        public void ShowEditor(FillSource fillSource)
        {
            Source = fillSource;
        }

        /// <summary>
        /// Adapter between the service and whatever holds the edited fill; the service stays
        /// attached from Init until CleanUp.
        /// </summary>
        public abstract class FillSource : Observable
        {
            public FillSource(string displayName)
            {
                DisplayName = displayName;
            }

            public string DisplayName { get; }

            public FillEditorService Service { get; private set; }

            public virtual void Init(FillEditorService service)
            {
                this.Service = service;
            }

            public virtual void CleanUp()
            {
                this.Service = null;
            }

            public abstract bool IsEnabled { get; }

            public abstract bool IsDefined { get; }

            public abstract FillPattern Fill { get; set; }

            public abstract object Key { get; }

            /// <summary>
            /// The default mappings are identity, meaning fill space equals global space.
            /// </summary>
            public virtual Vector2D ToFillSpace(Vector2D point)
            {
                return point;
            }

            public virtual Vector2D ToGlobalSpace(Vector2D point)
            {
                return point;
            }

            public virtual bool IsAbsoluteSpace => false;

            public virtual void DrawFillBounds(IDrawingContext context)
            {
            }
        }

        public class FillPropertyFillSource : FillSource
        {
            public FillPropertyFillSource(string displayName, SelectionProperty<FillPattern> property)
                : base(displayName)
            {
                Property = property;
                // The subscription is made once, in the constructor; the handler reaches the
                // service only while Service is set.
                property.PropertyChanged += Property_PropertyChanged;
            }

            public SelectionProperty<FillPattern> Property { get; }

            public override object Key => Property;

            public override FillPattern Fill
            { 
                get => Property.Value; 
                set => Property.Value = value;
            }

            public override bool IsEnabled => Property.IsEnabled;

            public override bool IsDefined => Property.IsDefined;

            public override void Init(FillEditorService service)
            {
                base.Init(service);
            }

            private void Property_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // A change to Value, IsEnabled or IsDefined raises the matching property of this
                // source and refreshes the attached service.
                if (e.PropertyName == nameof(SelectionProperty<FillPattern>.Value))
                {
                    RaisePropertyChanged(nameof(Fill));
                    Service?.Update();
                }

                if (e.PropertyName == nameof(SelectionProperty<FillPattern>.IsEnabled))
                {
                    RaisePropertyChanged(nameof(IsEnabled));
                    Service?.Update();
                }

                if (e.PropertyName == nameof(SelectionProperty<FillPattern>.IsDefined))
                {
                    RaisePropertyChanged(nameof(IsDefined));
                    Service?.Update();
                }
            }

            public override void CleanUp()
            {
            }
        }

        public sealed class ColorPropertyFillSource : FillSource
        {
            private SelectionProperty<Color> property;

            public ColorPropertyFillSource(string displayName, SelectionProperty<Color> property)
                : base(displayName)
            {
                this.property = property;
                property.PropertyChanged += Property_PropertyChanged;
            }

            public override bool IsEnabled => property.IsEnabled;

            public override bool IsDefined => property.IsDefined;

            public override object Key => property;

            public override FillPattern Fill
            {
                // The color is wrapped in a new SolidFill on every read.
                get => new SolidFill(property.Value);
                set
                {
                    // Only solid fills can be stored in a color property; any other fill, such as
                    // a gradient, is stored as Transparent.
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
                if (e.PropertyName == nameof(SelectionProperty<Color>.Value))
                {
                    RaisePropertyChanged(nameof(Fill));
                    Service?.Update();
                }

                if (e.PropertyName == nameof(SelectionProperty<Color>.IsEnabled))
                {
                    RaisePropertyChanged(nameof(IsEnabled));
                    Service?.Update();
                }

                if (e.PropertyName == nameof(SelectionProperty<Color>.IsDefined))
                {
                    RaisePropertyChanged(nameof(IsDefined));
                    Service?.Update();
                }
            }

            public override void CleanUp()
            {
            }
        }

        public class RelativeFillPropertyFillSource : FillPropertyFillSource
        {
            private SelectionService selectionService;
            private ISupportFillSpace fillSpace;
            /// <summary>
            /// The fill bounds are outlined with a one-unit red dashed line.
            /// </summary>
            private static readonly Pen pen = new Pen(new SolidFill(Color.Red), 1, LinePattern.Dash, 0, StrokeCap.Round, StrokeJoin.Round);

            public RelativeFillPropertyFillSource(string displayName, SelectionProperty<FillPattern> property)
                : base(displayName, property)
            {
            }

            public override void Init(FillEditorService service)
            {
                base.Init(service);
                // Init subscribes to selection changes and CleanUp unsubscribes, so the fill space
                // follows the selection only while this source is active.
                selectionService = service.Container.Resolve<SelectionService>();
                selectionService.SelectionChanged += SelectionService_SelectionChanged;
                UpdateSelection();
            }

            public override void CleanUp()
            {
                base.CleanUp();
                selectionService.SelectionChanged -= SelectionService_SelectionChanged;
            }

            private void UpdateSelection()
            {
                // The fill space comes from the drawing elements in the current selection, or is
                // null when none provides one.
                fillSpace = FindSpaceProvider(selectionService.Selection.OfType<IDrawingElement>());
            }

            private ISupportFillSpace FindSpaceProvider(IEnumerable<IDrawingElement> elements)
            {
                // Elements are searched from last to first, descending into groups depth first;
                // the first element that supports a fill space wins.
                foreach (var element in elements.Reverse())
                {
                    if (element is ISupportFillSpace)
                    {
                        return element as ISupportFillSpace;
                    }

                    if (element is IGroup)
                    {
                        var result = FindSpaceProvider((element as IGroup).Elements);

                        if (result != null)
                        {
                            return result;
                        }
                    }
                }

                return null;
            }

            private void SelectionService_SelectionChanged(object sender, EventArgs e)
            {
                UpdateSelection();
            }

            public override Vector2D ToGlobalSpace(Vector2D point)
            {
                if (fillSpace != null)
                {
                    var fillBounds = fillSpace.GetFillBounds();

                    // Fill space is the unit square of the element's fill bounds. Example: bounds
                    // at (10, 20) of size (100, 50) map (0.5, 0.5) to (60, 45) before the
                    // element's fill transform is applied.
                    return fillSpace.GetFillTransform().Apply(fillBounds.TopLeft + point.MultiplyComponents(fillBounds.Size));
                }

                return base.ToGlobalSpace(point);
            }

            public override Vector2D ToFillSpace(Vector2D point)
            {
                if (fillSpace != null)
                {
                    var fillBounds = fillSpace.GetFillBounds();
                    var matrix = fillSpace.GetFillTransform();

                    // Inverse of ToGlobalSpace: undo the fill transform, subtract the bounds' top
                    // left, then divide by the size. With the same bounds, (60, 45) maps back to
                    // (0.5, 0.5).
                    return (matrix.Inverse().Apply(point) - fillBounds.TopLeft).DivideComponents(fillBounds.Size);
                }

                return base.ToFillSpace(point);
            }

            /// <summary>
            /// Relative points are fractions of the bounds, so gradients made through this source
            /// are not absolute.
            /// </summary>
            public override bool IsAbsoluteSpace => false;

            public override void DrawFillBounds(IDrawingContext context)
            {
                if (fillSpace != null)
                {
                    var fillBounds = fillSpace.GetFillBounds();
                    var matrix = fillSpace.GetFillTransform();
                    // The four corners are transformed and an axis-aligned rectangle is built
                    // around them; a rotated fill transform therefore shows the enclosing box, not
                    // the rotated outline.
                    var p1 = matrix.Apply(fillBounds.TopLeft);
                    var p2 = matrix.Apply(fillBounds.TopRight);
                    var p3 = matrix.Apply(fillBounds.BottomLeft);
                    var p4 = matrix.Apply(fillBounds.BottomRight);

                    fillBounds = Rectangle2D.BuildByPoints(new[] { p1, p2, p3, p4 });
                    fillBounds = Service.Container.Resolve<IViewService>().ViewModel.ToView(fillBounds);
                    context.DrawRectangle(fillBounds.Location, fillBounds.Size, 0, null, pen);
                }
            }
        }
    }
}
