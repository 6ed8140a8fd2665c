/*
 * Shows one root drawing element as a page inside a client area, using a zoom (mode plus scale)
 * and an origin giving the page's top-left corner in view pixels. Every change to zoom, origin or
 * client size passes through SetView. SetView resolves the effective scale for the zoom mode and
 * clamps it, then moves the origin on each axis so the page is either centered or kept within its
 * margins, and raises property and scroll bar notifications. Two scroll bar models read and write
 * the origin as an offset from the margin. Drawing applies a scale-then-translate transform to the
 * content, paints the page and an adaptive grid in view space, and hit testing is delegated to the
 * projector.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belrelio.Drawing
{
    public class ElementDrawingViewModel : DrawingViewModel
    {
        readonly Pen pageBackgroundPen = new Pen(FillPattern.Black, 1, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);
        /// <summary>
        /// The darker pen draws every fifth (major) grid line; gridPen1 draws the lighter minor
        /// lines.
        /// </summary>
        readonly Pen gridPen = new Pen(new SolidFill(Color.FromArgb(0xFF, 0x96, 0x96, 0x96)), 1, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);
        readonly Pen gridPen1 = new Pen(new SolidFill(Color.FromArgb(0xFF, 0xDC, 0xDC, 0xDC)), 1, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);

        public ElementDrawingViewModel(IRootDrawingElement element, IProjector projector, IContainer container)
            : base(container)
        {
            this.Element = element;
            Projector = projector;
            (element as INotifyPropertyChanged).PropertyChanged += ElementView_PropertyChanged;
            element.Invalidated += Element_Invalidated;
            // The scroll bar models keep no state of their own; they compute everything on demand
            // from this view model.
            horizontalScrollBar = new ElementViewScrollBarModel(this, Direction.Horizontal);
            verticalScrollBar = new ElementViewScrollBarModel(this, Direction.Vertical);
        }

        public IProjector Projector { get; }
        /// <summary>
        /// A redraw is requested only when a view is attached.
        /// </summary>
        private void Element_Invalidated(object sender, InvalidateNotification e)
        {
            if (DrawingView != null)
                DrawingView.InvalidateView();
        }

        private void ElementView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A page size change re-runs SetView so a fitting mode such as WholePage is re-fitted
            // and the origin re-coerced.
            if (e.PropertyName == "Size")
            {
                SetView();
                RaisePropertyChanged("FullSize");
            }
        }

        private Vector2D origin;

        public Vector2D MinMargin
        {
            get { return new Vector2D(5.0, 5.0); }
        }

        /// <summary>
        /// The margin equals the client size, so in modes other than WholePage up to a full client
        /// width or height of blank space can show beyond each page edge.
        /// </summary>
        public Vector2D Margin
        {
            get { return ClientSize; }
        }

        /// <summary>
        /// Example: with a client of 800x600 and page bounds of 1000x500 this gives 2600x1700.
        /// </summary>
        public Vector2D FullSize
        {
            get { return Margin * 2 + Element.Bounds.Size; }
        }

        /// <summary>
        /// The limits are the display limits of 100 and 0.01 converted through the view's DPI, so
        /// they need DrawingView to be assigned.
        /// </summary>
        public override double MaxZoom
        {
            get { return FromDisplayZoomScale(MaxDisplayZoom); }
        }

        public override double MinZoom
        {
            get { return FromDisplayZoomScale(MinDisplayZoom); }
        }

        public double MinDisplayZoom
        {
            get { return (0.01); }
        }

        public double MaxDisplayZoom
        {
            get { return (100.0); }
        }

        public IRootDrawingElement Element { get; private set; }
        /// <summary>
        /// Setting the origin rebuilds the zoom in Scale mode at the current scale, so a WholePage
        /// or PageWidth fit is dropped once the view is panned.
        /// </summary>
        public override Vector2D Origin
        {
            get
            {
                return origin;
            }
            set
            {
                if (origin != value)
                {
                    SetView(new Zoom(ZoomMode.Scale, zoom.Scale), value);
                }
            }
        }

        public override Zoom Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                SetView(value, origin);
            }
        }

        /// <summary>
        /// Setting this zooms about the client centre, keeping the model point under the centre
        /// fixed.
        /// </summary>
        public double CenterZoom
        {
            get
            {
                return zoom.Scale;
            }
            set
            {
                if (zoom.Scale != value)
                    ChangeZoom(ClientSize / 2, value);
            }
        }

        public double DisplayCenterZoom
        {
            get
            {
                return ToDisplayZoomScale(CenterZoom);
            }
            set
            {
                CenterZoom = FromDisplayZoomScale(value);
            }
        }

        /// <summary>
        /// Starts in WholePage mode; its scale is resolved by GetEffectiveZoom on the first
        /// SetView.
        /// </summary>
        Zoom zoom = new Zoom(ZoomMode.WholePage);
        ElementViewScrollBarModel horizontalScrollBar;
        ElementViewScrollBarModel verticalScrollBar;
        Vector2D clientSize;

        public override IScrollBarModel HorizontalScrollBar
        {
            get { return horizontalScrollBar; }
        }

        public override IScrollBarModel VerticalScrollBar
        {
            get { return verticalScrollBar; }
        }

        /// <summary>
        /// The page size in view pixels at the current scale.
        /// </summary>
        internal Vector2D ZoomedPageSize
        {
            get
            {
                return Element.Bounds.Size * Zoom.Scale;
            }
        }

        /// <summary>
        /// Both Margin and FullSize derive from the client size, so both are re-announced after the
        /// view is re-fitted.
        /// </summary>
        public override Vector2D ClientSize
        {
            get
            {
                return clientSize;
            }
            set
            {
                if (clientSize != value)
                {
                    clientSize = value;
                    SetView();
                    RaisePropertyChanged("Margin");
                    RaisePropertyChanged("FullSize");
                }
            }
        }

        public void SetView()
        {
            SetView(Zoom, Origin, ClientSize / 2);
        }

        public void SetView(Zoom newZoom, Vector2D newOrigin)
        {
            SetView(newZoom, newOrigin, ClientSize / 2);
        }

        /// <summary>
        /// `center` is the view point kept fixed when the requested scale has to be clamped.
        /// </summary>
        public void SetView(Zoom newZoom, Vector2D newOrigin, Vector2D center)
        {
            zoom = GetEffectiveZoom(newZoom);
            RaisePropertyChanged("Zoom");
            RaisePropertyChanged("CenterZoom");
            RaisePropertyChanged("DisplayCenterZoom");
            // The caller computed newOrigin for the requested scale, so if clamping changed the
            // scale, the origin's offset from center is rescaled. Example: requested 200 clamped
            // to 100, center 400, newOrigin -600: diff 1000 halves to 500, giving origin -100.
            if (newZoom.Scale > MaxZoom || newZoom.Scale < MinZoom)
            {
                Vector2D diff = (center - newOrigin) * (zoom.Scale / newZoom.Scale);
                newOrigin = center - diff;
            }
            // ZoomedPageSize reads the zoom field already updated above, so the coercion uses the
            // new scale.
            Vector2D pageSize = ZoomedPageSize;
            Vector2D clientSize = ClientSize;
            origin = newOrigin;
            CoerceOrigin(pageSize, clientSize, Direction.Horizontal);
            CoerceOrigin(pageSize, clientSize, Direction.Vertical);
            RaisePropertyChanged("Origin");
            RaiseUpdateScrollBars();
        }

        /// <summary>
        /// When the page plus twice the margin fits in the client area on this axis, it is
        /// centered. Otherwise the origin is clamped so that at most a margin of blank space shows
        /// on either side. WholePage uses MinMargin, other modes use the large Margin.
        /// </summary>
        void CoerceOrigin(Vector2D pageSize, Vector2D clientSize, Direction d)
        {
            double margin = zoom.Mode == ZoomMode.WholePage ? MinMargin[d] : Margin[d];
            // Example: in WholePage mode with margin 5, a page 500 wide in a client 800 wide fits
            // (510 <= 800), so the origin becomes 150.
            if (pageSize[d] + margin * 2 <= clientSize[d])
            {
                origin[d] = (clientSize[d] - pageSize[d]) / 2;
            }
            else
            {
                if (origin[d] > margin)
                    origin[d] = margin;
                // Example: a page 1000 wide, client 800 and margin 800 allow origins from -1000 to
                // 800.
                if (origin[d] < -margin - pageSize[d] + clientSize[d])
                    origin[d] = -margin - pageSize[d] + clientSize[d];
            }
        }

        /// <summary>
        /// Only the scale changes; the mode is kept. Example for WholePage: with a client of
        /// 800x600, a page of 1000x500 and a 5-pixel margin, sx is 0.79 and sy is 1.18, so 0.79 is
        /// used before clamping to MinZoom..MaxZoom.
        /// </summary>
        public override Zoom GetEffectiveZoom(Zoom newZoom)
        {
            Vector2D pageSize = Element.Bounds.Size;
            Vector2D clientSize = ClientSize;
            double effectiveScale = newZoom.Scale;
            switch (newZoom.Mode)
            {
                case ZoomMode.WholePage:
                    {
                        var sx = (clientSize.X - MinMargin.X * 2) / pageSize.X;
                        var sy = (clientSize.Y - MinMargin.Y * 2) / pageSize.Y;
                        effectiveScale = Math.Min(sx, sy);
                    }
                    break;
                case ZoomMode.PageWidth:
                    effectiveScale = (clientSize.X - MinMargin.X * 2) / pageSize.X;
                    break;
                case ZoomMode.Scale:
                    break;
            }
            if (effectiveScale > MaxZoom)
                effectiveScale = MaxZoom;

            if (effectiveScale < MinZoom)
                effectiveScale = MinZoom;

            newZoom = new Zoom(newZoom.Mode, effectiveScale);
            return newZoom;
        }

        public override void PanView(Vector2D pan)
        {
            Origin = Origin + pan;
        }

        /// <summary>
        /// Keeps the point under center fixed. Example: origin 0, center 100, scale going from 1 to
        /// 2 gives diff 200 and origin -100, and model point 100 still maps to view 100.
        /// </summary>
        public override void ChangeZoom(Vector2D center, double scale)
        {
            Vector2D diff = (center - Origin) * (scale / Zoom.Scale);
            Vector2D newOrigin = center - diff;
            Zoom newZoom = new Zoom(scale);
            SetView(newZoom, newOrigin, center);
        }

        public override void ChangeZoomAndPan(Vector2D center, double scale, Vector2D pan)
        {
            // Same as ChangeZoom, with the pan offset added after the zoom adjustment.
            Vector2D diff = (center - Origin) * (scale / Zoom.Scale);
            Vector2D newOrigin = center - diff + pan;
            Zoom newZoom = new Zoom(scale);
            SetView(newZoom, newOrigin, center);
        }

        /// <summary>
        /// The region is in model units. The scale fits the region inside the client area, and the
        /// origin puts the region centre at the client centre. Only the maximum is clamped here;
        /// SetView also applies the minimum.
        /// </summary>
        public override void ZoomToRegion(Rectangle2D region)
        {
            Vector2D clientSize = ClientSize;
            double scale = Math.Min((clientSize.X) / region.Width, (clientSize.Y) / region.Height);
            if (scale > MaxZoom)
                scale = MaxZoom;
            Vector2D newOrigin = ClientSize / 2 - region.Center * scale;
            Zoom newZoom = new Zoom(scale);
            SetView(newZoom, newOrigin, region.Center);
        }

        /// <summary>
        /// Returns null while no view is attached, since the hit test needs the view's context.
        /// </summary>
        public override IDrawingElement HitTest(Vector2D point, double tolerance)
        {
            if (DrawingView != null)
                return Projector.HitTest(GetRootElement(), point, tolerance, DrawingView.HitTestContext);

            return null;
        }

        public override IEnumerable<IDrawingElement> HitTestAll(Vector2D point, double tolerance)
        {
            if (DrawingView != null)
                return Projector.HitTestAll(GetRootElement(), point, tolerance, DrawingView.HitTestContext);

            return Enumerable.Empty<IDrawingElement>();
        }

        public override IEnumerable<IDrawingElement> GetElementsOnSurface(bool internalObjects)
        {
            if (internalObjects)
                return DrawingTreeUtilities.GetLeafsInTree(Element.Elements);
            else
                return DrawingTreeUtilities.GetAllButLayers(Element.Elements);
        }

        /// <summary>
        /// Inverse of ToView, where view = origin + scale * model. Example: with origin (10,20) and
        /// scale 2, model (5,5) maps to view (20,30) and back.
        /// </summary>
        public override Vector2D ToModel(Vector2D point)
        {
            return (point - Origin) / Zoom.Scale;
        }

        public override Vector2D ToView(Vector2D point)
        {
            return Origin + Zoom.Scale * point;
        }

        public override Vector2D SizeToModel(Vector2D size)
        {
            return size / Zoom.Scale;
        }

        public override Vector2D SizeToView(Vector2D size)
        {
            return size * Zoom.Scale;
        }

        public override double SizeToModel(double size)
        {
            return size / Zoom.Scale;
        }

        public override double SizeToView(double size)
        {
            return size * Zoom.Scale;
        }

        public override Rectangle2D ToModel(Rectangle2D rect)
        {
            return new Rectangle2D((rect.Location - Origin) / Zoom.Scale, rect.Size / Zoom.Scale);
        }

        public override Rectangle2D ToView(Rectangle2D rect)
        {
            return new Rectangle2D(Origin + rect.Location * Zoom.Scale, rect.Size * Zoom.Scale);
        }

        public override IRootDrawingElement GetRootElement()
        {
            return Element;
        }

        /// <summary>
        /// A step counts only if, after clamping to 0..Maximum, it still moves the value, the small
        /// change is below the maximum, and the bar is enabled. This lets EnsureVisible stop
        /// stepping at either end of the range.
        /// </summary>
        bool IsValidStep(IScrollBarModel model, int sign)
        {
            var v = MathUtilities.Clamp(model.Value + sign * model.SmallChange, 0, model.Maximum);
            return Math.Abs(model.Value - v) > 1e-9 && model.SmallChange < model.Maximum && model.IsEnabled;
        }

        void DoStep(IScrollBarModel model, int sign)
        {
            model.Value = MathUtilities.Clamp(model.Value + sign * model.SmallChange, 0, model.Maximum);
        }

        /// <summary>
        /// Scrolls in small-change steps (1% of the maximum) until the offending edge is inside the
        /// client area. Each axis is adjusted only while the rectangle fits within the client size
        /// on that axis.
        /// </summary>
        public override void EnsureVisible(Rectangle2D rect)
        {
            Vector2D rectSize = SizeToView(rect.Size);
            while (ToView(rect.BottomCenter).Y > ClientSize.Y && rectSize.Y < ClientSize.Y && IsValidStep(VerticalScrollBar, 1))
                DoStep(verticalScrollBar, 1);
            while (ToView(rect.TopCenter).Y < 0 && rectSize.Y < ClientSize.Y && IsValidStep(VerticalScrollBar, -1))
                DoStep(verticalScrollBar, -1);

            while (ToView(rect.RightCenter).X > ClientSize.X && rectSize.X < ClientSize.X && IsValidStep(HorizontalScrollBar, 1))
                DoStep(HorizontalScrollBar, 1);
            while (ToView(rect.LeftCenter).X < 0 && rectSize.X < ClientSize.X && IsValidStep(HorizontalScrollBar, -1))
                DoStep(HorizontalScrollBar, -1);
        }

        /// <summary>
        /// Adding one client height moves the content down, showing the part above; SetView then
        /// clamps the result to the margins.
        /// </summary>
        public override void PageUp()
        {
            Vector2D newOrigin = origin + new Vector2D(0, ClientSize.Y);
            Zoom newZoom = new Zoom(zoom.Scale);
            SetView(newZoom, newOrigin);
        }

        public override void PageDown()
        {
            Vector2D newOrigin = origin - new Vector2D(0, ClientSize.Y);
            Zoom newZoom = new Zoom(zoom.Scale);
            SetView(newZoom, newOrigin);
        }

        public override void PageHome()
        {
            // Places the page's left edge 5 pixels from the client's left edge, subject to
            // coercion in SetView.
            Vector2D newOrigin = new Vector2D(5, origin.Y);
            Zoom newZoom = new Zoom(zoom.Scale);
            SetView(newZoom, newOrigin);
        }

        public override void PageEnd()
        {
            // Places the page's right edge 5 pixels from the client's right edge.
            Vector2D newOrigin = new Vector2D(ClientSize.X - ZoomedPageSize.X - 5, origin.Y);
            Zoom newZoom = new Zoom(zoom.Scale);
            SetView(newZoom, newOrigin);
        }

        public override void DrawBackground(IDrawingContext context)
        {
            // The page is painted in view coordinates as a white fill with a black outline, and
            // the grid is drawn over it.
            Rectangle2D pageBounds = ToView(GetRootElement().Bounds);
            context.DrawRectangle(pageBounds.Location, pageBounds.Size, 0.0, FillPattern.White, pageBackgroundPen);
            if (GetRootElement().ShowGrid)
                DrawGrid(pageBounds, context);
        }

        public override void DrawView(IDrawingContext context, ViewPart part)
        {
            // Scaling then translating by Origin matches ToView, so the projector draws in model
            // coordinates.
            var scalingTransform = AffineTransform.CreateIdentity().Scale(new Vector2D(Zoom.Scale, Zoom.Scale));
            AffineTransform transform = scalingTransform.Translate(Origin);
            context.StartTransform(transform);

            // AllTheView draws with no filter. The dynamic and static parts pass the same
            // manipulation filter and differ only in the final flag given to the projector, and
            // any unlisted part is treated as static.
            switch (part)
            {
                case ViewPart.AllTheView:
                    Projector.Draw(GetRootElement(), context, null, false);
                    break;
                case ViewPart.DynamicPart:
                    Projector.Draw(GetRootElement(), context, e => IsManipulated(e), false);
                    break;
                default:
                case ViewPart.StaticPart:
                    Projector.Draw(GetRootElement(), context, e => IsManipulated(e), true);
                    break;
            }
            context.EndTransform();
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // The active tool's overlay is drawn first, followed by a drop service overlay when
            // one is registered.
            Container.Resolve<IViewService>().Tool.DrawOverlay(context);
            Container.ResolveOptional<IDropService>()?.DrawOverlay(context);
        }

        private void DrawGrid(Rectangle2D pageBounds, IDrawingContext context)
        {
            Rectangle2D clientBounds = new Rectangle2D(Vector2D.Empty, ClientSize);
            // Lines are limited to where the page and the client area overlap.
            Rectangle2D bounds = clientBounds & pageBounds;
            DrawGridLines(Direction.Horizontal, bounds, context);
            DrawGridLines(Direction.Vertical, bounds, context);
        }

        private void DrawGridLines(Direction direction, Rectangle2D bounds, IDrawingContext context)
        {
            Direction perpendicular = Vector2D.PerpendicularDirection(direction);

            double step = GetRootElement().GridSpacing * Zoom.Scale;

            // Spacing is multiplied by 5 until lines are at least 10 px apart. This keeps the
            // every-5th major line pattern aligned with the model grid. A non-positive spacing
            // draws no lines.
            if (step <= 0)
                return;
            // Example: spacing 1 at scale 0.5 gives a step of 0.5, then 2.5, then 12.5.
            while (step < 10)
                step *= 5;

            // The index of the first line at or after the visible start, counted from the origin
            // so that major lines stay tied to the page as it scrolls. Example: start 30, origin
            // 10, step 12.5 gives index 2 at coordinate 35.
            int gridLineIndex = (int)Math.Ceiling((bounds.Location[direction] - Origin[direction]) / step);
            double gridCoordinate = gridLineIndex * step + origin[direction];

            double end = bounds.Location[direction] + bounds.Size[direction];

            while (gridCoordinate < end)
            {
                Vector2D p1 = new Vector2D(direction, gridCoordinate, bounds.Location[perpendicular]);
                Vector2D p2 = new Vector2D(direction, gridCoordinate, bounds.Location[perpendicular] + bounds.Size[perpendicular]);
                Pen pen = gridPen;
                // Indices that are multiples of 5, including negative ones, get the darker major
                // pen.
                if ((gridLineIndex % 5) != 0)
                    pen = gridPen1;

                context.DrawLine(p1, p2, pen);
                gridLineIndex++;
                gridCoordinate = gridLineIndex * step + origin[direction];
            }
        }
    }

    /// <summary>
    /// The scroll value is Margin minus Origin, so 0 corresponds to the origin sitting at the
    /// margin. Example: a page of 1000, margin 800 and client 800 give a Maximum of 1800, and
    /// values 0..1800 map to origins 800..-1000, matching the bounds from CoerceOrigin.
    /// </summary>
    internal class ElementViewScrollBarModel : IScrollBarModel
    {
        public ElementViewScrollBarModel(ElementDrawingViewModel owner, Direction direction)
        {
            this.Owner = owner;
            this.Direction = direction;
        }

        public ElementDrawingViewModel Owner { get; private set; }
        public Direction Direction { get; private set; }

        public bool IsEnabled
        {
            get
            {
                return Owner.ZoomedPageSize[Direction] + Owner.Margin[Direction] * 2 > Owner.ClientSize[Direction];
            }
        }

        public double ViewPort
        {
            get
            {
                return Owner.ClientSize[Direction];
            }
        }

        public double Maximum
        {
            get
            {
                // A floor of 1 keeps the range non-empty when the content is no larger than the
                // client area.
                return Math.Max(1.0, Owner.ZoomedPageSize[Direction] + Owner.Margin[Direction] * 2 - Owner.ClientSize[Direction]);
            }
        }

        public double LargeChange
        {
            get
            {
                // A disabled bar reports steps of 1; an enabled one uses 10% of the maximum here
                // and 1% for SmallChange.
                if (!IsEnabled)
                    return 1;
                return Maximum / 10.0;
            }
        }

        public double SmallChange
        {
            get
            {
                if (!IsEnabled)
                    return 1;
                return Maximum / 100.0;
            }
        }

        public double Value
        {
            get
            {
                return Owner.Margin[Direction] - Owner.Origin[Direction];
            }
            set
            {
                // Keeps the perpendicular origin coordinate and goes through the Origin setter, so
                // the view is re-coerced and switched to Scale mode.
                Owner.Origin = new Vector2D(Direction, Owner.Margin[Direction] - value, Owner.Origin[Vector2D.PerpendicularDirection(Direction)]);
            }
        }
    }
}
