/*
 * Holds the zoom and scroll state of one page in a drawing view and maps coordinates as view =
 * Origin + scale * model. Zoom, pan, scroll and resize changes all end in SetView. SetView
 * resolves a clamped Scale-mode zoom, adjusts the origin for clamping or fit modes, and coerces it
 * so part of the page stays visible before notifying listeners and scroll bars. Page metrics are
 * computed lazily from the view's hit test context and cached until the page is invalidated. The
 * class also draws the page background, grid, margins and sheet separators.
 */
using Belrelio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belrelio.Drawing
{
    public class PageViewModel : DrawingViewModel
    {
        /// <summary>
        /// View-space position of model point (0, 0). It is written by SetView and by its
        /// CoerceOrigin step.
        /// </summary>
        private Vector2D origin;
        private PageViewScrollBarModel horizontalScrollBar;
        private PageViewScrollBarModel verticalScrollBar;
        /// <summary>
        /// Cached page metrics; GetPageMetrics rebuilds them lazily, and they are dropped when the
        /// page is invalidated.
        /// </summary>
        private PageMetrics pageMetrics;
        private Vector2D clientSize;
        /// <summary>
        /// Starts in WholePage mode, but after the first SetView it always holds the Scale-mode
        /// zoom returned by GetEffectiveZoom.
        /// </summary>
        private Zoom zoom = new Zoom(ZoomMode.WholePage);
        private readonly Pen pageBackgroundPen = new Pen(FillPattern.Black, 1, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);
        private readonly Pen marginPen = new Pen(new SolidFill(Color.FromArgb(255, 251, 88, 88)), 1, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);
        private readonly Pen separatorPen = new Pen(new SolidFill(Color.Blue), 1, LinePattern.Dash, 0, StrokeCap.Round, StrokeJoin.Round);
        /// <summary>
        /// One presenter is reused for every grid draw; DrawGrid resets its spacing and scale
        /// before each use.
        /// </summary>
        private GridPresenter gridPresenter = new GridPresenter();

        public PageViewModel(IPage element, IProjector projector, IContainer container)
            : base(container)
        {
            this.Element = element;
            this.Projector = projector;
            (element as INotifyPropertyChanged).PropertyChanged += ElementView_PropertyChanged;
            element.Invalidated += this.Element_Invalidated;
            this.horizontalScrollBar = new PageViewScrollBarModel(this, Direction.Horizontal);
            this.verticalScrollBar = new PageViewScrollBarModel(this, Direction.Vertical);
        }

        public IProjector Projector
        {
            get;
        }

        private void Element_Invalidated(object sender, InvalidateNotification e)
        {
            // Without a view, nothing is invalidated and the metrics cache is kept.
            if(this.DrawingView != null)
            {
                this.DrawingView.InvalidateView();
                this.pageMetrics = null;
            }
        }

        private void ElementView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change of page size re-runs SetView, so the zoom and the origin coercion use the
            // new bounds.
            if(e.PropertyName == "Size")
            {
                this.SetView();
                this.RaisePropertyChanged(nameof(this.FullSize));
            }
        }

        public Vector2D MinMargin
        {
            get
            {
                // Fixed gap of 5 kept around the page by the WholePage and PageWidth zoom modes.
                return new Vector2D(5, 5);
            }
        }

        public Vector2D Margin
        {
            get
            {
                // CoerceOrigin uses this margin so that a strip of at least 20 units of the page
                // stays inside the client. With a client 800 wide, the page's right edge may not
                // move left of 20 and its left edge may not move right of 780.
                return this.ClientSize - new Vector2D(20, 20);
            }
        }

        public Vector2D FullSize
        {
            get
            {
                // Scrollable extent: the page plus one margin on each side.
                return this.Margin * 2 + this.Element.Bounds.Size;
            }
        }

        public override double MaxZoom
        {
            get
            {
                return this.FromDisplayZoomScale(this.MaxDisplayZoom);
            }
        }

        public override double MinZoom
        {
            get
            {
                return this.FromDisplayZoomScale(this.MinDisplayZoom);
            }
        }

        public double MinDisplayZoom
        {
            get
            {
                return 0.01;
            }
        }

        public double MaxDisplayZoom
        {
            get
            {
                return 100;
            }
        }

        public IPage Element
        {
            get;
            private set;
        }

        public override Vector2D Origin
        {
            get
            {
                return this.origin;
            }

            set
            {
                // Assigning goes through SetView, so the stored origin may be coerced and differ
                // from the value assigned.
                if(this.origin != value)
                {
                    this.SetView(new Zoom(ZoomMode.Scale, this.zoom.Scale), value);
                }
            }
        }

        public override Zoom Zoom
        {
            get
            {
                return this.zoom;
            }
            set
            {
                this.SetView(value, this.origin);
            }
        }

        public double CenterZoom
        {
            get
            {
                return this.zoom.Scale;
            }
            set
            {
                // Zooms about the client centre, so the model point shown there stays in place.
                if(this.zoom.Scale != value)
                {
                    this.ChangeZoom(this.ClientSize / 2, value);
                }
            }
        }

        public double DisplayCenterZoom
        {
            get
            {
                return this.ToDisplayZoomScale(this.CenterZoom);
            }
            set
            {
                this.CenterZoom = this.FromDisplayZoomScale(value);
            }
        }

        public override IScrollBarModel HorizontalScrollBar
        {
            get
            {
                return this.horizontalScrollBar;
            }
        }

        public override IScrollBarModel VerticalScrollBar
        {
            get
            {
                return this.verticalScrollBar;
            }
        }

        public PageMetrics GetPageMetrics()
        {
            if(this.pageMetrics == null)
            {
                // Needs DrawingView to be set, because the metrics are measured with its hit test
                // context.
                this.pageMetrics = PageUtilities.GetPageMetrics(this.Element, this.DrawingView.HitTestContext);
            }
            return this.pageMetrics;
        }

        internal Vector2D ZoomedPageSize
        {
            get
            {
                return this.GetPageMetrics().AllSheetsBounds.Size * this.Zoom.Scale;
            }
        }

        /// <summary>
        /// All-sheet bounds scaled by the zoom, without the origin offset; add Origin to get client
        /// coordinates.
        /// </summary>
        internal Rectangle2D ZoomedPageBounds
        {
            get
            {
                Rectangle2D area = this.GetPageMetrics().AllSheetsBounds;
                return new Rectangle2D(area.Location * this.Zoom.Scale, area.Size * this.Zoom.Scale);
            }
        }

        public override Vector2D ClientSize
        {
            get
            {
                return this.clientSize;
            }
            set
            {
                if(this.clientSize != value)
                {
                    this.clientSize = value;
                    // The client size feeds both the margins and the coercion, so the view is
                    // recomputed with the current zoom.
                    this.SetView();
                    this.RaisePropertyChanged(nameof(this.Margin));
                    this.RaisePropertyChanged(nameof(this.FullSize));
                }
            }
        }

        public void SetView()
        {
            this.SetView(this.Zoom, this.Origin, this.ClientSize / 2);
        }

        public void SetView(Zoom newZoom, Vector2D newOrigin)
        {
            this.SetView(newZoom, newOrigin, this.ClientSize / 2);
        }

        /// <summary>
        /// Zoom notifications are raised before the origin is updated, so a handler that reads
        /// Origin at that moment still sees the previous value.
        /// </summary>
        public void SetView(Zoom newZoom, Vector2D newOrigin, Vector2D center)
        {
            this.zoom = this.GetEffectiveZoom(newZoom);
            this.RaisePropertyChanged(nameof(this.Zoom));
            this.RaisePropertyChanged(nameof(this.CenterZoom));
            this.RaisePropertyChanged(nameof(this.DisplayCenterZoom));

            // When the requested scale was clamped, the origin computed for it is rescaled about
            // center so the point under center stays fixed. For example, a request for 200 clamped
            // to 100 halves the distance from center to the origin.
            if(newZoom.Scale > this.MaxZoom || newZoom.Scale < this.MinZoom)
            {
                Vector2D p = (center - newOrigin) * (this.zoom.Scale / newZoom.Scale);
                newOrigin = center - p;
            }

            // Fit modes replace any origin: WholePage centres the zoomed page in the client, and
            // PageWidth puts its top-left at MinMargin. The requested mode is tested here because
            // this.zoom is already in Scale mode.
            if(newZoom.Mode == ZoomMode.WholePage)
            {
                newOrigin = ClientSize / 2 - this.ZoomedPageBounds.Center;
            }
            if(newZoom.Mode == ZoomMode.PageWidth)
            {
                newOrigin = new Vector2D(-this.ZoomedPageBounds.Left + this.MinMargin.X, -this.ZoomedPageBounds.Top + this.MinMargin.Y);
            }

            this.origin = newOrigin;

            Rectangle2D pageBounds = this.ZoomedPageBounds;
            Vector2D clientSize = this.ClientSize;
            
            // Coercion runs after the origin is stored, because CoerceOrigin reads and writes
            // this.origin directly.
            this.CoerceOrigin(pageBounds, clientSize, Direction.Horizontal);
            this.CoerceOrigin(pageBounds, clientSize, Direction.Vertical);
            
            this.RaisePropertyChanged(nameof(this.Origin));
            this.RaiseUpdateScrollBars();
        }

        /// <summary>
        /// Along one axis, keeps the page's far edge at or beyond client minus margin and its near
        /// edge at or before margin. The far edge is checked first, and only one correction is
        /// applied.
        /// </summary>
        private void CoerceOrigin(Rectangle2D pageBounds, Vector2D clientSize, Direction d)
        {
            double margin = this.Margin[d];

            if(pageBounds.BottomRight[d] + this.origin[d] < clientSize[d] - margin)
            {
                this.origin[d] = clientSize[d] - margin - pageBounds.BottomRight[d];
            }
            else if(pageBounds.TopLeft[d] + this.origin[d] > margin)
            {
                this.origin[d] = margin - pageBounds.TopLeft[d];
            }
        }

        /// <summary>
        /// Turns any zoom request into a Scale-mode zoom clamped to MinZoom..MaxZoom. WholePage
        /// fits the page inside the client less MinMargin on each side: a client of 810 x 610 and a
        /// page of 400 x 300 give min(800 / 400, 600 / 300) = 2. PageWidth uses only the width
        /// ratio.
        /// </summary>
        public override Zoom GetEffectiveZoom(Zoom newZoom)
        {
            Vector2D pageSize = this.GetPageMetrics().AllSheetsBounds.Size;
            Vector2D clientSize = this.ClientSize;

            double scale = newZoom.Scale;
            switch(newZoom.Mode)
            {
                case ZoomMode.WholePage:
                    {
                        double w = (clientSize.X - this.MinMargin.X * 2) / pageSize.X;
                        double h = (clientSize.Y - this.MinMargin.Y * 2) / pageSize.Y;
                        scale = Math.Min(w, h);
                        break;
                    }
                case ZoomMode.PageWidth:
                    {
                        scale = (clientSize.X - this.MinMargin.X * 2) / pageSize.X;
                        break;
                    }
                case ZoomMode.Scale:
                    break;
            }

            if(scale > this.MaxZoom)
            {
                scale = this.MaxZoom;
            }
            if(scale < this.MinZoom)
            {
                scale = this.MinZoom;
            }

            newZoom = new Zoom(ZoomMode.Scale, scale);

            return newZoom;
        }

        public override void PanView(Vector2D pan)
        {
            this.Origin = this.Origin + pan;
        }

        public override void ChangeZoom(Vector2D center, double scale)
        {
            // Keeps the model point under center fixed. With origin (0, 0), center (100, 100) and
            // scale going from 1 to 2, newOrigin is (-100, -100), and model (100, 100) still maps
            // to view (100, 100).
            Vector2D p = (center - this.Origin) * (scale / this.Zoom.Scale);
            Vector2D newOrigin = center - p;
            Zoom newZoom = new Zoom(scale);

            this.SetView(newZoom, newOrigin, center);
        }

        public override void ChangeZoomAndPan(Vector2D center, double scale, Vector2D pan)
        {
            Vector2D p = (center - this.Origin) * (scale / this.Zoom.Scale);
            // Same anchor-preserving zoom, with the pan then added in view units.
            Vector2D newOrigin = center - p + pan;
            Zoom newZoom = new Zoom(scale);

            this.SetView(newZoom, newOrigin, center);
        }

        public override void ZoomToRegion(Rectangle2D region)
        {
            Vector2D clientSize = this.ClientSize;

            // Fits the model-space region into the client. Only MaxZoom is clamped here; SetView
            // still clamps to MinZoom through GetEffectiveZoom.
            double scale = Math.Min(this.ClientSize.X / region.Width, this.ClientSize.Y / region.Height);
            if(scale > this.MaxZoom)
            {
                scale = this.MaxZoom;
            }
            // Centres the region: its centre, scaled by the new zoom, lands on the client centre.
            Vector2D newOrigin = this.ClientSize / 2 - region.Center * scale;
            Zoom newZoom = new Zoom(scale);

            this.SetView(newZoom, newOrigin, region.Center);
        }

        public override IDrawingElement HitTest(Vector2D point, double tolerance)
        {
            // Hit testing needs the view's hit test context; without a view, HitTest returns null
            // and HitTestAll returns an empty sequence.
            if(this.DrawingView != null)
            {
                return this.Projector.HitTest(this.GetRootElement(), point, tolerance, this.DrawingView.HitTestContext);
            }
            return null;
        }

        public override IEnumerable<IDrawingElement> HitTestAll(Vector2D point, double tolerance)
        {
            if(this.DrawingView != null)
            {
                return this.Projector.HitTestAll(this.GetRootElement(), point, tolerance, this.DrawingView.HitTestContext);
            }
            return Enumerable.Empty<IDrawingElement>();
        }

        public override IEnumerable<IDrawingElement> GetElementsOnSurface(bool internalObjects)
        {
            if(internalObjects)
            {
                return DrawingTreeUtilities.GetLeafsInTree(this.Element.Elements);
            }

            return DrawingTreeUtilities.GetAllButLayers(this.Element.Elements);
        }

        /// <summary>
        /// ToModel and ToView are inverses: with origin (50, 20) and scale 2, model (10, 10) maps
        /// to view (70, 40) and back again.
        /// </summary>
        public override Vector2D ToModel(Vector2D point)
        {
            return (point - this.Origin) / this.Zoom.Scale;
        }

        public override Vector2D ToView(Vector2D point)
        {
            return this.Origin + this.Zoom.Scale * point;
        }

        public override Vector2D SizeToModel(Vector2D size)
        {
            return size / this.Zoom.Scale;
        }

        public override Vector2D SizeToView(Vector2D size)
        {
            return size * this.Zoom.Scale;
        }

        public override double SizeToModel(double size)
        {
            return size / this.Zoom.Scale;
        }

        public override double SizeToView(double size)
        {
            return size * this.Zoom.Scale;
        }

        public override Rectangle2D ToModel(Rectangle2D rect)
        {
            return new Rectangle2D((rect.Location - this.Origin) / this.Zoom.Scale, rect.Size / this.Zoom.Scale);
        }

        public override Rectangle2D ToView(Rectangle2D rect)
        {
            return new Rectangle2D(this.Origin + rect.Location * this.Zoom.Scale, rect.Size * this.Zoom.Scale);
        }

        public override IRootDrawingElement GetRootElement()
        {
            return this.Element;
        }

        private bool IsValidStep(IScrollBarModel model, int sign)
        {
            // A step is valid only if all three hold: clamping to 0..Maximum still moves the value
            // by more than 1e-9, the step is smaller than the whole range, and the bar is enabled.
            double newValue = MathUtilities.Clamp(model.Value + sign * model.SmallChange, 0, model.Maximum);
            return Math.Abs(model.Value - newValue) > 1e-9 && model.SmallChange < model.Maximum && model.IsEnabled;
        }

        private void DoStep(IScrollBarModel model, int sign)
        {
            // Setting Value writes Origin, so each step goes through SetView and its coercion.
            model.Value = MathUtilities.Clamp(model.Value + sign * model.SmallChange, 0, model.Maximum);
        }

        /// <summary>
        /// Scrolls one SmallChange at a time until each edge of rect is inside the client. This
        /// happens on an axis only when rect fits on that axis, and stops on that axis once a step
        /// would not move the bar. A positive step lowers the origin, which moves content up or
        /// left.
        /// </summary>
        public override void EnsureVisible(Rectangle2D rect)
        {
            Vector2D size = this.SizeToView(rect.Size);

            while(this.ToView(rect.BottomCenter).Y > this.ClientSize.Y && size.Y < this.ClientSize.Y)
            {
                if(this.IsValidStep(this.VerticalScrollBar, 1))
                {
                    this.DoStep(this.verticalScrollBar, 1);
                }
                else
                {
                    break;
                }
            }

            while(this.ToView(rect.TopCenter).Y < 0 && size.Y < this.ClientSize.Y)
            {
                if(this.IsValidStep(this.VerticalScrollBar, -1))
                {
                    this.DoStep(this.verticalScrollBar, -1);
                }
                else
                {
                    break;
                }
            }

            while(this.ToView(rect.RightCenter).X > this.ClientSize.X && size.X < this.ClientSize.X)
            {
                if(this.IsValidStep(this.HorizontalScrollBar, 1))
                {
                    this.DoStep(this.HorizontalScrollBar, 1);
                }
                else
                {
                    break;
                }
            }

            while(this.ToView(rect.LeftCenter).X < 0 && size.X < this.ClientSize.X)
            {
                if(this.IsValidStep(this.HorizontalScrollBar, -1))
                {
                    this.DoStep(this.HorizontalScrollBar, -1);
                }
                else
                {
                    break;
                }
            }
        }

        public override void PageUp()
        {
            // Adding the client height moves the page down by one screen; SetView then coerces the
            // result.
            Vector2D newOrigin = this.origin + new Vector2D(0, this.ClientSize.Y);
            Zoom newZoom = new Zoom(this.zoom.Scale);
            this.SetView(newZoom, newOrigin);
        }

        public override void PageDown()
        {
            Vector2D newOrigin = this.origin - new Vector2D(0, this.ClientSize.Y);
            Zoom newZoom = new Zoom(this.zoom.Scale);
            this.SetView(newZoom, newOrigin);
        }

        public override void PageHome()
        {
            // Sets the horizontal origin to 5 and keeps the vertical one.
            Vector2D newOrigin = new Vector2D(5, this.origin.Y);
            Zoom newZoom = new Zoom(this.zoom.Scale);
            this.SetView(newZoom, newOrigin);
        }

        public override void PageEnd()
        {
            // With page bounds starting at x 0, this puts the zoomed page's right edge 5 units
            // inside the client's right edge.
            Vector2D newOrigin = new Vector2D(this.ClientSize.X - this.ZoomedPageSize.X - 5, this.origin.Y);
            Zoom newZoom = new Zoom(this.zoom.Scale);
            this.SetView(newZoom, newOrigin);
        }

        public override void DrawBackground(IDrawingContext context)
        {
            // A transparent page colour falls back to white.
            FillPattern pageFill = this.Element.BackgroundColor.IsTransparent ? FillPattern.White : new SolidFill(this.Element.BackgroundColor);

            if(this.Element.IsInfinite)
            {
                // An infinite page has no edges, so the fill and the grid cover the whole client
                // area.
                Rectangle2D clientArea = new Rectangle2D(Vector2D.Empty, this.ClientSize);
                context.DrawRectangle(clientArea.Location, clientArea.Size, 0, pageFill, null);
                if(this.Element.ShowGrid)
                {
                    this.DrawGrid(clientArea, context);
                }
            }
            else
            {
                PageMetrics pageSize = this.GetPageMetrics();
                Rectangle2D pageBounds = this.ToView(pageSize.AllSheetsBounds);
                double scale = this.Zoom.Scale;

                // The page margins are in model units and are scaled here to view units to match
                // pageBounds.
                Margins margins = new Margins(this.Element.Margins.Left * scale, this.Element.Margins.Right * scale, this.Element.Margins.Top * scale, this.Element.Margins.Bottom * scale);

                // The drawing order puts the grid over the fill, and the margin and separator
                // lines over the grid.
                context.DrawRectangle(pageBounds.Location, pageBounds.Size, 0, pageFill, this.pageBackgroundPen);
                if(this.Element.ShowGrid)
                {
                    Rectangle2D gridBound = pageBounds;
                    if(this.Element.ShowMargins)
                    {
                        // With margins shown, the grid is limited to the area inside them.
                        gridBound = margins.ApplyMargins(pageBounds);
                    }
                    this.DrawGrid(gridBound, context);
                }
                if(this.Element.ShowMargins)
                {
                    // Only positive margins get a line.
                    if(margins.Left > 0)
                    {
                        context.DrawLine(pageBounds.TopLeft + new Vector2D(margins.Left, 0), pageBounds.BottomLeft + new Vector2D(margins.Left, 0), this.marginPen);
                    }
                    if(margins.Right > 0)
                    {
                        context.DrawLine(pageBounds.TopRight - new Vector2D(margins.Right, 0), pageBounds.BottomRight - new Vector2D(margins.Right, 0), this.marginPen);
                    }
                    if(margins.Top > 0)
                    {
                        context.DrawLine(pageBounds.TopLeft + new Vector2D(0, margins.Top), pageBounds.TopRight + new Vector2D(0, margins.Top), this.marginPen);
                    }
                    if(margins.Bottom > 0)
                    {
                        context.DrawLine(pageBounds.BottomLeft - new Vector2D(0, margins.Bottom), pageBounds.BottomRight - new Vector2D(0, margins.Bottom), this.marginPen);
                    }
                }

                // Separators are drawn only when the page spans more than one sheet in either
                // direction.
                if(pageSize.SheetCountX > 1 || pageSize.SheetCountY > 1)
                {
                    this.DrawPageSeparators(pageSize, context);
                }
            }
        }

        private void DrawPageSeparators(PageMetrics pageSize, IDrawingContext context)
        {
            Rectangle2D pageArea = this.ToView(pageSize.AllSheetsBounds);
            Rectangle2D sheetArea = this.ToView(pageSize.FirstSheetContentBounds);
            // Lines sit at whole multiples of the first sheet's width from its left edge: left 10,
            // width 200 and three sheets across give lines at 210 and 410.
            for(int i = 1;i < pageSize.SheetCountX;i++)
            {
                double x = sheetArea.Left + sheetArea.Width * i;
                context.DrawLine(new Vector2D(x, pageArea.Top), new Vector2D(x, pageArea.Bottom), this.separatorPen);
            }

            for(int i = 1;i < pageSize.SheetCountY;i++)
            {
                double y = sheetArea.Top + sheetArea.Height * i;
                context.DrawLine(new Vector2D(pageArea.Left, y), new Vector2D(pageArea.Right, y), this.separatorPen);
            }
        }

        public override void DrawView(IDrawingContext context, ViewPart part)
        {
            // Model-to-view transform built from the zoom scale and Origin; each projector call is
            // wrapped in a matching Start/EndTransform pair.
            AffineTransform m = AffineTransform.CreateIdentity();
            m = m.Scale(new Vector2D(this.Zoom.Scale, this.Zoom.Scale));
            AffineTransform modelToView = m.Translate(this.Origin);

            context.StartTransform(modelToView);
            if(part == ViewPart.Background)
            {
                // The background part draws with no filter. The other parts pass IsManipulated as
                // a filter, plus a flag that is false only for the dynamic part.
                this.Projector.Draw(this.GetRootElement(), context, null, false);
            }
            else
            {
                this.Projector.Draw(this.GetRootElement(), context, (e) => { return this.IsManipulated(e); }, part != ViewPart.DynamicPart);
            }
            context.EndTransform();
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // Both services are resolved on every call, so both must be registered in the
            // container; the tool overlay is drawn first and the drop overlay over it.
            this.Container.Resolve<IViewService>().Tool.DrawOverlay(context);
            this.Container.Resolve<IDropService>().DrawOverlay(context);
        }

        private void DrawGrid(Rectangle2D pageBounds, IDrawingContext context)
        {
            // Spacing and scale are set on the shared presenter before each draw. The client
            // rectangle and the origin are passed along with the area to fill.
            this.gridPresenter.GridSpacing = this.GetRootElement().GridSpacing;
            this.gridPresenter.Scale = this.Zoom.Scale;
            this.gridPresenter.DrawGrid(pageBounds, new Rectangle2D(Vector2D.Empty, this.ClientSize), this.origin, context, this.Element.GridColor);
        }
    }
}
