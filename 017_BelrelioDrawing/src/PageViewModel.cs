using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Provides IDrawingViemModel implementation that shows a page.
	/// </summary>
	public class PageViewModel : DrawingViewModel
	{
		/// <summary>
		/// Screen position of model point (0,0); ToView maps a model point p to Origin + Zoom.Scale
		/// * p.
		/// </summary>
		private Vector2D origin;

		private PageViewScrollBarModel horizontalScrollBar;
		private PageViewScrollBarModel verticalScrollBar;

		/// <summary>
		/// Cached result of PageUtilities.GetPageMetrics; cleared on element invalidation and
		/// rebuilt lazily by GetPageMetrics.
		/// </summary>
		PageMetrics pageMetrics;

		Vector2D clientSize;

		Zoom zoom = new Zoom(ZoomMode.WholePage);

		private readonly Pen pageBackgroundPen = new Pen(FillPattern.Black, 1);
		private readonly Pen marginPen = new Pen(new SolidFill(Color.FromArgb(255, 251, 88, 88)), 1);
		private readonly Pen separatorPen = new Pen(new SolidFill(Color.Blue), 1, LinePattern.Dash);

		/// <summary>
		/// Initializes a new instance of the <see cref="PageViewModel"/> class.
		/// </summary>
		/// <param name="element">Page element.</param>
		/// <param name="projector">Projector used to draw page' elements.</param>
		/// <param name="container">The IoC container.</param>
		public PageViewModel(IPage element, IProjector projector, IContainer container) : base(container)
		{
			this.Element = element;
			this.Projector = projector;

			var notifyPropertyChanged = element as INotifyPropertyChanged;
			// The element is assumed to implement INotifyPropertyChanged; if it does not, the cast
			// yields null and this subscription throws.
			notifyPropertyChanged.PropertyChanged += this.ElementView_PropertyChanged;
			element.Invalidated += this.Element_Invalidated;

			this.horizontalScrollBar = new PageViewScrollBarModel(this, Direction.Horizontal);
			this.verticalScrollBar = new PageViewScrollBarModel(this, Direction.Vertical);
		}

		/// <summary>
		/// Gets a projector used in this page view.
		/// </summary>
		public IProjector Projector { get; private set; }

		void Element_Invalidated(object sender, InvalidateNotification e)
		{
			if (this.DrawingView != null)
			{
				this.DrawingView.InvalidateView();
				// The metrics cache is only dropped while a view is attached, so invalidations
				// before that leave any cached metrics in place.
				this.pageMetrics = null;
			}
		}

		private void ElementView_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Size")
			{
				// A size change re-runs zoom and origin coercion so WholePage or PageWidth layouts
				// and scroll limits follow the new page size.
				this.SetView();
                this.RaisePropertyChanged("FullSize");
            }
		}

        public Vector2D MinMargin { get { return new Vector2D(5, 5); } }

		/// <summary>
		/// Slack left around the page: the whole client size less 20 on each axis, so the page can
		/// be scrolled almost fully out of view.
		/// </summary>
		public Vector2D Margin => this.ClientSize - new Vector2D(20, 20);

		public Vector2D FullSize
		{
			// Scrollable extent: page bounds plus Margin on both sides; for a 800x600 client,
			// Margin is 780x580.
			get { return this.Margin * 2 + this.Element.Bounds.Size; }
		}

		public override double MaxZoom
		{
			get { return FromDisplayZoomScale(MaxDisplayZoom); }
		}

		public override double MinZoom
		{
			get { return FromDisplayZoomScale(MinDisplayZoom); }
		}

		public double MinDisplayZoom => 0.01;

		public double MaxDisplayZoom => 100.0;

		public IPage Element { get; private set; }

		/// <summary>
		/// Gets or sets a location of the page coordinate origin.
		/// </summary>
		public override Vector2D Origin
		{
			get
			{
				return this.origin;
			}

			set
			{
				if (origin != value)
				{
					// Panning pins the current scale into Scale mode, so a WholePage or PageWidth
					// zoom does not snap the origin back.
					this.SetView(new Zoom(ZoomMode.Scale, this.zoom.Scale), value);
				}
			}
		}

		public override Zoom Zoom
		{
			get { return this.zoom; }

			set { this.SetView(value, this.origin); }
		}

		public double CenterZoom
		{
			get
			{
				return this.zoom.Scale;
			}

			set
			{
				if (this.zoom.Scale != value)
				{
					// Zooms about the middle of the client area, keeping that screen point fixed.
					this.ChangeZoom(this.ClientSize / 2, value);
				}
			}
		}

		public double DisplayCenterZoom
		{
			get { return this.ToDisplayZoomScale(this.CenterZoom); }

			set { this.CenterZoom = FromDisplayZoomScale(value); }
		}

		public override IScrollBarModel HorizontalScrollBar
		{
			get { return this.horizontalScrollBar; }
		}

		public override IScrollBarModel VerticalScrollBar
		{
			get { return this.verticalScrollBar; }
		}

		public PageMetrics GetPageMetrics()
		{
			if (this.pageMetrics == null)
			{
				// Needs DrawingView to be set, because the metrics are measured with its hit-test
				// context.
				this.pageMetrics = PageUtilities.GetPageMetrics(this.Element, DrawingView.HitTestContext);
			}

			return this.pageMetrics;
		}

		/// <summary>
		/// Видимый интерфейсу размер самой страницы(без отступов)
		/// </summary>
		internal Vector2D ZoomedPageSize
		{
			get { return this.GetPageMetrics().AllSheetsBounds.Size * Zoom.Scale; }
		}

		/// <summary>
		/// Реальные координаты страницы с учетом прокрутки и зума
		/// </summary>
		internal Rectangle2D ZoomedPageBounds
		{
			get
			{
				var pageBounds = GetPageMetrics().AllSheetsBounds;
				return new Rectangle2D(pageBounds.Location * Zoom.Scale, pageBounds.Size * Zoom.Scale);
			}
		}

		/// <summary>
		/// Gets or sets the client area size.
		/// </summary>
		public override Vector2D ClientSize
		{
			get
			{
				return this.clientSize;
			}

			set
			{
				if (this.clientSize != value)
				{
					this.clientSize = value;
					// A new client size changes both the fit scale and the coercion margins, so
					// the view is recomputed before listeners hear of Margin and FullSize.
					this.SetView();
					this.RaisePropertyChanged("Margin");
					this.RaisePropertyChanged("FullSize");
				}
			}
		}

		/// <summary>
		/// Синхронизирует zoom и origin со значениями, заданными в движке
		/// </summary>
		public void SetView()
		{
			this.SetView(Zoom, Origin, ClientSize / 2);
		}

		/// <summary>
		/// Обновляет zoom и точку отсчета по запросу от движка
		/// При обновлении, если масштаб страницы слишком велик или мал, центрирует страницу по экрану
		/// </summary>
		/// <param name="newZoom">Новое значение масштабирования</param>
		/// <param name="newOrigin">Новое положение отсчета координат</param>
		public void SetView(Zoom newZoom, Vector2D newOrigin)
		{
			SetView(newZoom, newOrigin, ClientSize / 2);
		}

		/// <summary>
		/// Обновляет zoom и точку отсчета по запросу от движка
		/// При обновлении, если масштаб страницы слишком велик или мал, центрирует страницу по экрану
		/// </summary>
		/// <param name="newZoom">Новое значение масштабирования</param>
		/// <param name="newOrigin">Новое положение отсчета координат</param>
		/// <param name="center">Точка, относительно которой увеличивается масштаб</param>
		public void SetView(Zoom newZoom, Vector2D newOrigin, Vector2D center)
		{
			// GetEffectiveZoom resolves fit modes into a concrete Scale-mode value clamped to
			// MinZoom..MaxZoom; the checks below still read the requested newZoom.
			this.zoom = GetEffectiveZoom(newZoom);
			RaisePropertyChanged("Zoom");
			RaisePropertyChanged("CenterZoom");
			RaisePropertyChanged("DisplayCenterZoom");

			// мы на максимальном или минимальном увеличении
			if (newZoom.Scale > MaxZoom || newZoom.Scale < MinZoom)
			{
				// When the requested scale was clamped, the origin offset from center is rescaled
				// by actual/requested. For example, a request of 200 clamped to 100 halves the
				// distance, so center stays fixed on screen.
				var vector = (center - newOrigin) * (this.zoom.Scale / newZoom.Scale);
				newOrigin = center - vector;
			}

			if (newZoom.Mode == ZoomMode.WholePage)
			{
				// Fit modes override any given origin: WholePage centres the zoomed sheets in the
				// client.
				newOrigin = ClientSize / 2 - ZoomedPageBounds.Center;
			}

			if (newZoom.Mode == ZoomMode.PageWidth)
			{
				// PageWidth places the sheets' top-left at MinMargin (5,5) from the client corner.
				newOrigin = new Vector2D(-ZoomedPageBounds.Left + MinMargin.X, -ZoomedPageBounds.Top + MinMargin.Y);
			}

			// Coercion below reads and writes this field, so it must be assigned first.
			this.origin = newOrigin;

			var pageBounds = ZoomedPageBounds;
			var clientSize = ClientSize;

			// если страница вышла за границы, оттащить её обратно
			CoerceOrigin(pageBounds, clientSize, Direction.Horizontal);
			CoerceOrigin(pageBounds, clientSize, Direction.Vertical);

			// пропагация
			RaisePropertyChanged("Origin");
			// Origin is announced only after coercion, so listeners never see an out-of-range
			// value.
			RaiseUpdateScrollBars();
		}

		/// <summary>
		/// Keeps at least Margin[d] of page on screen. If the far edge ends more than Margin[d]
		/// before the client edge, it is pulled back. Otherwise, if the near edge starts beyond
		/// Margin[d], it is pulled back. The first test wins when both hold.
		/// </summary>
		private void CoerceOrigin(Rectangle2D pageBounds, Vector2D clientSize, Direction d)
		{
			var minMargin = Margin[d];
			if (pageBounds.BottomRight[d] + origin[d] < clientSize[d] - minMargin)
			{
				// Writes one component in place, which relies on Vector2D's indexer setter
				// modifying the field.
				this.origin[d] = clientSize[d] - minMargin - pageBounds.BottomRight[d];
			}
			else if (pageBounds.TopLeft[d] + origin[d] > minMargin)
			{
				this.origin[d] = minMargin - pageBounds.TopLeft[d];
			}
		}

		public override Zoom GetEffectiveZoom(Zoom newZoom)
		{
			var pageSize = this.GetPageMetrics().AllSheetsBounds.Size;
			var clientSize = this.ClientSize;

			var newScale = newZoom.Scale;
			switch (newZoom.Mode)
			{
				case ZoomMode.WholePage:
					// Fits each axis minus a 5-unit margin per side. For example, a 1010-wide
					// client and a 500-wide page gives (1010-10)/500 = 2.
					var scaleX = (clientSize.X - MinMargin.X * 2) / pageSize.X;
					var scaleY = (clientSize.Y - MinMargin.Y * 2) / pageSize.Y;
					// The smaller axis scale wins, so the whole page fits in both directions.
					newScale = Math.Min(scaleX, scaleY);
					break;

				case ZoomMode.PageWidth:
					newScale = (clientSize.X - MinMargin.X * 2) / pageSize.X;
					break;

				case ZoomMode.Scale:
					break;
			}

			if (newScale > this.MaxZoom)
			{
				newScale = this.MaxZoom;
			}

			if (newScale < this.MinZoom)
			{
				newScale = this.MinZoom;
			}

			// The result is always Scale mode, so a later SetView with this zoom never re-fits.
			newZoom = new Zoom(ZoomMode.Scale, newScale);
			return newZoom;
		}

		/// <summary>
		/// Смещает вид.
		/// </summary>
		/// <param name="pan">Смещение в модельных координатах.</param>
		public override void PanView(Vector2D pan)
		{
			this.Origin += pan;
		}

		/// <summary>
		/// Изменяет зум.
		/// </summary>
		/// <param name="center">Центр в модельных координатах.</param>
		/// <param name="scale">Масштаб.</param>
		public override void ChangeZoom(Vector2D center, double scale)
		{
			// Keeps the model point under center fixed: its distance from the origin grows by
			// scale/current. For example, going from 1 to 2 about (100,0) with origin 0 gives an
			// origin of -100.
			var vector = (center - Origin) * (scale / Zoom.Scale);
			var origin = center - vector;

			var newZoom = new Zoom(scale);

			this.SetView(newZoom, origin, center);
		}

		/// <summary>
		///  Изменяет зум и смещает вид.
		/// </summary>
		/// <param name="center">Центр в модельных координатах.</param>
		/// <param name="scale">Масштаб.</param>
		/// <param name="pan">Смещение в модельных координатах.</param>
		public override void ChangeZoomAndPan(Vector2D center, double scale, Vector2D pan)
		{
			var vector = (center - Origin) * (scale / Zoom.Scale);
			var origin = center - vector + pan;

			var newZoom = new Zoom(scale);
			this.SetView(newZoom, origin, center);
		}

		public override void ZoomToRegion(Rectangle2D region)
		{
			// Largest scale that fits the region on both axes; only the upper bound is clamped
			// here, and SetView clamps the lower one.
			var scale = Math.Min(this.ClientSize.X / region.Width, this.ClientSize.Y / region.Height);

			if (scale > MaxZoom)
			{
				scale = MaxZoom;
			}

			// Centres the region on the client at the chosen scale.
			var origin = (this.ClientSize / 2) - (region.Center * scale);
			var newZoom = new Zoom(scale);
			this.SetView(newZoom, origin, region.Center);
		}

		/// <summary>
		/// Searches a shallowest topmost element under a model point.
		/// </summary>
		/// <param name="point">Model point..</param>
		/// <param name="tolerance">Tolerance.</param>
		/// <returns>Element under the point.</returns>
		public override IDrawingElement HitTest(Vector2D point, double tolerance)
		{
			if (this.DrawingView != null)
			{
				return Projector.HitTest(GetRootElement(), point, tolerance, DrawingView.HitTestContext);
			}

			return null;
		}

		/// <summary>
		/// Searches a leaf element under a model point.
		/// </summary>
		/// <param name="point">Model point..</param>
		/// <param name="tolerance">Tolerance.</param>
		/// <returns>Element under the point.</returns>
		public override IEnumerable<IDrawingElement> HitTestAll(Vector2D point, double tolerance)
		{
			if (this.DrawingView != null)
			{
				return Projector.HitTestAll(GetRootElement(), point, tolerance, DrawingView.HitTestContext);
			}

			return Enumerable.Empty<IDrawingElement>();
		}

		public override IEnumerable<IDrawingElement> GetElementsOnSurface(bool internalObjects)
		{
			if (internalObjects)
			{
				return DrawingTreeUtilities.GetLeafsInTree(this.Element.Elements);
			}

			return DrawingTreeUtilities.GetAllButLayers(this.Element.Elements);
		}

		/// <summary>
		/// Конвертирует координаты из экранных в модельные.
		/// </summary>
		/// <param name="point">Координаты на экране.</param>
		/// <returns>модельные координаты.</returns>
		public override Vector2D ToModel(Vector2D point)
		{
			return (point - Origin) / this.Zoom.Scale;
		}

		/// <summary>
		/// Конвертирует координаты из модельных в экранные.
		/// </summary>
		/// <param name="point">Координаты модели.</param>
		/// <returns>экранные координаты.</returns>
		public override Vector2D ToView(Vector2D point)
		{
			return this.Origin + this.Zoom.Scale * point;
		}

		/// <summary>
		/// Converts a size value from the view coordinates to the model coordinate.
		/// </summary>
		/// <param name="size">Point in the view coordinates.</param>
		/// <returns>Point in the model coordinates.</returns>
		public override Vector2D SizeToModel(Vector2D size)
		{
			return size / this.Zoom.Scale;
		}

		/// <summary>
		/// Converts a size value from the model coordinates to the view coordinates.
		/// </summary>
		/// <param name="size">Point in the model coordinates.</param>
		/// <returns>Point in the view coordinates.</returns>
		public override Vector2D SizeToView(Vector2D size)
		{
			return size * this.Zoom.Scale;
		}

		/// <summary>
		/// Converts a size value from the view coordinates to the model coordinate.
		/// </summary>
		/// <param name="size">Point in the view coordinates.</param>
		/// <returns>Point in the model coordinates.</returns>
		public override double SizeToModel(double size)
		{
			return size / this.Zoom.Scale;
		}

		/// <summary>
		/// Converts a size value from the model coordinates to the view coordinates.
		/// </summary>
		/// <param name="size">Point in the model coordinates.</param>
		/// <returns>Point in the view coordinates.</returns>
		public override double SizeToView(double size)
		{
			return size * this.Zoom.Scale;
		}

		/// <summary>
		/// Converts a rectangle from the view coordinates to the model coordinate.
		/// </summary>
		/// <param name="size">Rectangle in the view coordinates.</param>
		/// <returns>Rectangle in the model coordinates.</returns>
		public override Rectangle2D ToModel(Rectangle2D rect)
		{
			return new Rectangle2D((rect.Location - Origin) / this.Zoom.Scale, rect.Size / this.Zoom.Scale);
		}

		/// <summary>
		/// Converts a rectangle from the model coordinates to the view coordinates.
		/// </summary>
		/// <param name="size">Rectangle in the model coordinates.</param>
		/// <returns>Rectangle in the view coordinates.</returns>
		public override Rectangle2D ToView(Rectangle2D rect)
		{
			return new Rectangle2D(Origin + rect.Location * Zoom.Scale, rect.Size * Zoom.Scale);
		}

		/// <summary>
		/// Gets the root drawing element.
		/// </summary>
		/// <returns>Root drawing element.</returns>
		public override IRootDrawingElement GetRootElement()
		{
			return Element;
		}

		private bool IsValidStep(IScrollBarModel model, int sign)
		{
			// A step counts only if clamping to [0, Maximum] actually moves the value, the step is
			// smaller than the range, and the bar is enabled; otherwise the loops in EnsureVisible
			// could never end.
			double val = MathUtilities.Clamp(model.Value + sign * model.SmallChange, 0, model.Maximum);
			return Math.Abs(model.Value - val) > 1e-9 && model.SmallChange < model.Maximum && model.IsEnabled;
		}

		private void DoStep(IScrollBarModel model, int sign)
		{
			model.Value = MathUtilities.Clamp(model.Value + sign * model.SmallChange, 0, model.Maximum);
		}

		public override void EnsureVisible(Rectangle2D rect)
		{
			Vector2D fullSize = SizeToView(rect.Size);

			// Scrolls one small step at a time until the edge is inside the client. It is skipped
			// when the rect is larger than the client, since it could not fit anyway.
			while (ToView(rect.BottomCenter).Y > ClientSize.Y && fullSize.Y < ClientSize.Y && IsValidStep(VerticalScrollBar, 1))
				DoStep(verticalScrollBar, 1);
			while (ToView(rect.TopCenter).Y < 0 && fullSize.Y < ClientSize.Y && IsValidStep(VerticalScrollBar, -1))
				DoStep(verticalScrollBar, -1);
			while (ToView(rect.RightCenter).X > ClientSize.X && fullSize.X < ClientSize.X && IsValidStep(HorizontalScrollBar, 1))
				DoStep(HorizontalScrollBar, 1);
			while (ToView(rect.LeftCenter).X < 0 && fullSize.X < ClientSize.X && IsValidStep(HorizontalScrollBar, -1))
				DoStep(HorizontalScrollBar, -1);
		}



		public override void PageUp()
		{
			// Shifts the view by one client height; SetView then coerces the result into the
			// scroll range.
			Vector2D newOrigin = origin + new Vector2D(0, ClientSize.Y);
			Zoom newZoom = new Zoom(zoom.Scale);
			this.SetView(newZoom, newOrigin);
		}

		public override void PageDown()
		{
			Vector2D newOrigin = origin - new Vector2D(0, ClientSize.Y);
			Zoom newZoom = new Zoom(zoom.Scale);
			this.SetView(newZoom, newOrigin);
		}

		public override void PageHome()
		{
			// The 5 matches MinMargin, placing the page's left edge at the same gap PageWidth
			// uses.
			Vector2D newOrigin = new Vector2D(5, origin.Y);
			Zoom newZoom = new Zoom(zoom.Scale);
			this.SetView(newZoom, newOrigin);
		}

		public override void PageEnd()
		{
			// Right-aligns the zoomed page with a 5-unit gap, mirroring PageHome.
			Vector2D newOrigin = new Vector2D(ClientSize.X - this.ZoomedPageSize.X - 5, origin.Y);
			Zoom newZoom = new Zoom(zoom.Scale);
			this.SetView(newZoom, newOrigin);
		}

		/// <summary>
		/// Draws the background.
		/// </summary>
		/// <param name="context">Draw context.</param>
		public override void DrawBackground(IDrawingContext context)
		{
			var pattern = Element.BackgroundColor.IsTransparent ? FillPattern.White : new SolidFill(Element.BackgroundColor);
			if (Element.IsInfinite)
			{
				// Infinite pages have no sheet bounds, so the whole client area is filled and
				// gridded.
				var fullPageBounds = new Rectangle2D(Vector2D.Empty, ClientSize);
				context.DrawRectangle(fullPageBounds.Location, fullPageBounds.Size, 0, pattern);
				if (Element.ShowGrid)
					DrawGrid(fullPageBounds, context);
			}
			else
			{
				var pageSize = GetPageMetrics();
				var viewBounds = ToView(pageSize.AllSheetsBounds);
				double scale = Zoom.Scale;
				// Converts page margins into screen units at the current zoom.
				var viewMargins = new Margins(Element.Margins.Left * scale, Element.Margins.Right * scale, Element.Margins.Top * scale, Element.Margins.Bottom * scale);

				context.DrawRectangle(viewBounds.Location, viewBounds.Size, 0, pattern, pageBackgroundPen);

				// grid
				if (Element.ShowGrid)
				{
					Rectangle2D contentBounds = viewBounds;

					if (Element.ShowMargins)
					{
						// With margins shown, the grid is limited to the area inside them.
						contentBounds = viewMargins.ApplyMargins(viewBounds);
					}

					DrawGrid(contentBounds, context);
				}

				// margins
				if (Element.ShowMargins)
				{
					if (viewMargins.Left > 0)
						context.DrawLine(viewBounds.TopLeft + new Vector2D(viewMargins.Left, 0), viewBounds.BottomLeft + new Vector2D(viewMargins.Left, 0), marginPen);

					if (viewMargins.Right > 0)
						context.DrawLine(viewBounds.TopRight - new Vector2D(viewMargins.Right, 0), viewBounds.BottomRight - new Vector2D(viewMargins.Right, 0), marginPen);

					if (viewMargins.Top > 0)
						context.DrawLine(viewBounds.TopLeft + new Vector2D(0, viewMargins.Top), viewBounds.TopRight + new Vector2D(0, viewMargins.Top), marginPen);

					if (viewMargins.Bottom > 0)
						context.DrawLine(viewBounds.BottomLeft - new Vector2D(0, viewMargins.Bottom), viewBounds.BottomRight - new Vector2D(0, viewMargins.Bottom), marginPen);
				}

				// page separators
				if (pageSize.SheetCountX > 1 || pageSize.SheetCountY > 1)
				{
					DrawPageSeparators(pageSize, context);
				}
			}
		}

		private void DrawPageSeparators(PageMetrics pageSize, IDrawingContext context)
		{
			var viewAllSheetBounds = ToView(pageSize.AllSheetsBounds);
			var viewFirstSheetBounds = ToView(pageSize.FirstSheetContentBounds);
			for (int i = 1; i < pageSize.SheetCountX; i++)
			{
				// Sheet boundaries step by the first sheet's content width from its left edge;
				// line i separates sheet i-1 from sheet i.
				var offset = viewFirstSheetBounds.Left + viewFirstSheetBounds.Width * i;

				context.DrawLine(new Vector2D(offset, viewAllSheetBounds.Top), new Vector2D(offset, viewAllSheetBounds.Bottom), separatorPen);
			}

			for (int i = 1; i < pageSize.SheetCountY; i++)
			{
				var offset = viewFirstSheetBounds.Top + viewFirstSheetBounds.Height * i;

				context.DrawLine(new Vector2D(viewAllSheetBounds.Left, offset), new Vector2D(viewAllSheetBounds.Right, offset), separatorPen);
			}
		}

		/// <summary>
		/// Draws the view.
		/// </summary>
		/// <param name="context">Draw context.</param>
		/// <param name="part">Draw filter.</param>
		public override void DrawView(IDrawingContext context, ViewPart part)
		{
			var transformMatrix = AffineTransform.CreateIdentity();

			transformMatrix = transformMatrix.Scale(new Vector2D(Zoom.Scale, Zoom.Scale));

			// Scale is applied before Translate so the matrix matches ToView, Origin + Scale * p,
			// assuming AffineTransform appends operations in order.
			transformMatrix = transformMatrix.Translate(Origin);

			context.StartTransform(transformMatrix);

			switch (part)
			{
				case ViewPart.WholePage:
					Projector.Draw(GetRootElement(), context, null, false);
					break;
				case ViewPart.DynamicPart:
					Projector.Draw(GetRootElement(), context, e => IsManipulated(e), false);
					break;
				default:
					Projector.Draw(GetRootElement(), context, e => IsManipulated(e), true);
					break;
			}

			context.EndTransform();
		}

		/// <summary>
		/// Draws drag&amp;drop overlays and tools.
		/// </summary>
		/// <param name="context">Draw context.</param>
		public override void DrawOverlay(IDrawingContext context)
		{
			Container.Resolve<IViewService>().Tool.DrawOverlay(context);
			Container.Resolve<IDropService>().DrawOverlay(context);
		}

		GridPresenter gridPresenter = new GridPresenter();

		private void DrawGrid(Rectangle2D pageBounds, IDrawingContext context)
		{
			gridPresenter.GridSpacing = GetRootElement().GridSpacing;
			gridPresenter.Scale = Zoom.Scale;
			// The visible client rectangle and origin are passed so the presenter can clip the
			// grid and align it with the scroll position.
			gridPresenter.DrawGrid(pageBounds, new Rectangle2D(Vector2D.Empty, ClientSize), origin, context, Element.GridColor);
		}
	}
}
