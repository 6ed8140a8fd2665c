using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// A page of a document: the root of a drawing. It holds the layers (and elements), the paper,
    /// grid and snapping settings, the units shown to the user and the connection layout.
    /// </summary>
    [StoredClass("Diagrams.Page")]
    public class Page : CompositeElement, IPage
    {
        private LayoutManager layoutManager;

        #region Paper
        public static readonly AutomatedPropertyKey PaperSizePropertyKey = new AutomatedPropertyKey(PaperSize.A4);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals(true)]
        public PaperSize PaperSize
        {
            get { return (PaperSize)GetValue(PaperSizePropertyKey); }
            set { SetValue(PaperSizePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey PageOrientationPropertyKey = new AutomatedPropertyKey(PageOrientation.Portrait);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals(true)]
        public PageOrientation PageOrientation
        {
            get { return (PageOrientation)GetValue(PageOrientationPropertyKey); }
            set { SetValue(PageOrientationPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey MarginsPropertyKey = new AutomatedPropertyKey(new Margins(0));

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public Margins Margins
        {
            get { return (Margins)GetValue(MarginsPropertyKey); }
            set { SetValue(MarginsPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey ShowMarginsPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        public bool ShowMargins
        {
            get { return (bool)GetValue(ShowMarginsPropertyKey); }
            set { SetValue(ShowMarginsPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey CanGrowPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// The page takes more sheets when the drawing goes past the paper.
        /// </summary>
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals(true)]
        public bool CanGrow
        {
            get { return (bool)GetValue(CanGrowPropertyKey); }
            set { SetValue(CanGrowPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey IsInfinitePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals(true)]
        public bool IsInfinite
        {
            get { return (bool)GetValue(IsInfinitePropertyKey); }
            set { SetValue(IsInfinitePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey BackgroundColorPropertyKey = new AutomatedPropertyKey(Colors.White);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorPropertyKey); }
            set { SetValue(BackgroundColorPropertyKey, value); }
        }

        /// <summary>
        /// The paper in default units, its sides swapped for landscape.
        /// </summary>
        public Vector2D Size
        {
            get
            {
                var paper = PaperSize;
                var ratio = paper.Unit.Ratio / MeasureUnit.DefaultUnit.Ratio;
                return PageOrientation == PageOrientation.Portrait
                    ? new Vector2D(paper.Width, paper.Height) * ratio
                    : new Vector2D(paper.Height, paper.Width) * ratio;
            }
        }

        /// <summary>
        /// The size of one sheet of paper.
        /// </summary>
        public Vector2D PageSize
        {
            get { return Size; }
        }

        /// <summary>
        /// The paper; a growing page also takes in what is drawn past it.
        /// </summary>
        public Rectangle2D Bounds
        {
            get
            {
                var bounds = new Rectangle2D(Vector2D.Empty, Size);
                if ((CanGrow || IsInfinite) && Elements.Count > 0)
                    bounds |= GetBoundingBox();
                return bounds;
            }
        }

        /// <summary>
        /// A direct child's bounding box change makes the page's bounds stale too (as in Layer), so
        /// the page's views drop the sheets they measured.
        /// </summary>
        protected override void OnReceiveInvalidation(InvalidateNotification notification)
        {
            base.OnReceiveInvalidation(notification);
            if (notification.Element.Parent == this && notification.BoundingBoxInvalidated)
                Invalidate(InvalidateMode.Parent);
        }
        #endregion // Paper

        #region Grid
        public static readonly AutomatedPropertyKey GridSpacingPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 10.0, IsNotNull = true)]
        [IsNotNegative]
        [UpdatesVisuals]
        public double GridSpacing
        {
            get { return (double)GetValue(GridSpacingPropertyKey); }
            set { SetValue(GridSpacingPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey ShowGridPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = true, IsNotNull = true)]
        [UpdatesVisuals]
        public bool ShowGrid
        {
            get { return (bool)GetValue(ShowGridPropertyKey); }
            set { SetValue(ShowGridPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey SnapToGridPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = true, IsNotNull = true)]
        public bool SnapToGrid
        {
            get { return (bool)GetValue(SnapToGridPropertyKey); }
            set { SetValue(SnapToGridPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey DynamicGridPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// The grid step follows the zoom.
        /// </summary>
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool DynamicGrid
        {
            get { return (bool)GetValue(DynamicGridPropertyKey); }
            set { SetValue(DynamicGridPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey SnapAnglePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Step of rotation snapping, in degrees.
        /// </summary>
        [AutomatedProperty(DefaultValue = 5.0, IsNotNull = true)]
        public double SnapAngle
        {
            get { return (double)GetValue(SnapAnglePropertyKey); }
            set { SetValue(SnapAnglePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey GridColorPropertyKey = new AutomatedPropertyKey(Colors.LightGray);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public Color GridColor
        {
            get { return (Color)GetValue(GridColorPropertyKey); }
            set { SetValue(GridColorPropertyKey, value); }
        }
        #endregion // Grid

        #region Units
        public static readonly AutomatedPropertyKey DrawingMeasureUnitPropertyKey = new AutomatedPropertyKey(MeasureUnit.Millimeter);

        /// <summary>
        /// The unit in which sizes are shown to the user.
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        public MeasureUnit DrawingMeasureUnit
        {
            get { return (MeasureUnit)GetValue(DrawingMeasureUnitPropertyKey); }
            set { SetValue(DrawingMeasureUnitPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey ScalePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Drawing units per page unit, e.g. 100 for a floor plan at 1:100.
        /// </summary>
        [AutomatedProperty(DefaultValue = 1.0, IsNotNull = true)]
        [UpdatesVisuals]
        public double Scale
        {
            get { return (double)GetValue(ScalePropertyKey); }
            set { SetValue(ScalePropertyKey, value); }
        }

        /// <summary>
        /// A length on the page (default units) in drawing units, scaled.
        /// </summary>
        public double ToDrawingUnits(double value)
        {
            return MeasureUnit.DefaultUnit.ConvertTo(DrawingMeasureUnit, value) * Scale;
        }

        /// <summary>
        /// A length in drawing units, scaled, back on the page (default units).
        /// </summary>
        public double ToObjectUnits(double value)
        {
            return DrawingMeasureUnit.ConvertTo(MeasureUnit.DefaultUnit, value) / Scale;
        }

        /// <summary>
        /// A length of the paper in drawing units, not scaled.
        /// </summary>
        public double ToPageDrawingUnits(double value)
        {
            return MeasureUnit.DefaultUnit.ConvertTo(DrawingMeasureUnit, value);
        }

        public double ToPageObjectUnits(double value)
        {
            return DrawingMeasureUnit.ConvertTo(MeasureUnit.DefaultUnit, value);
        }
        #endregion // Units

        #region Layers
        public static readonly AutomatedPropertyKey CurrentLayerPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// The layer that new elements go to.
        /// </summary>
        [AutomatedProperty]
        public Layer CurrentLayer
        {
            get { return (Layer)GetValue(CurrentLayerPropertyKey); }
            set { SetValue(CurrentLayerPropertyKey, value); }
        }

        ILayer IRootDrawingElement.CurrentLayer
        {
            get { return CurrentLayer; }
        }
        #endregion // Layers

        #region Layout
        public static readonly AutomatedPropertyKey LayoutAutoUpdatePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Org charts and flows on this page are laid out again after each change.
        /// </summary>
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool LayoutAutoUpdate
        {
            get { return (bool)GetValue(LayoutAutoUpdatePropertyKey); }
            set { SetValue(LayoutAutoUpdatePropertyKey, value); }
        }

        /// <summary>
        /// Routes the page's connections.
        /// </summary>
        public LayoutManager LayoutManager
        {
            get { return layoutManager ??= new LayoutManager(this); }
        }

        /// <summary>
        /// Routes the connections that wait for it.
        /// </summary>
        public void Update()
        {
            LayoutManager.UpdateIfDirty(false);
        }
        #endregion // Layout

        /// <summary>
        /// Union of the children's bounds; an empty page gives the default rectangle.
        /// </summary>
        public override Rectangle2D GetBoundingBox()
        {
            if (Elements.Count == 0)
                return default;
            var bounds = Elements[0].GetBoundingBox();
            for (int i = 1; i < Elements.Count; i++)
                bounds |= Elements[i].GetBoundingBox();
            return bounds;
        }

        public override LayoutElementGroupKind LayoutElementGroupKind => LayoutElementGroupKind.Whole;

        public override bool Inseparable => false;
    }
}
