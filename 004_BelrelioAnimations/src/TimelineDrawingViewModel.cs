/*
 * Presents an animation timeline as a scrollable, zoomable drawing surface, with one row per
 * outline entry and time running horizontally. Time maps to x as origin.X + time × 0.1 × scale +
 * TimelineMargin, and rows stack downward from origin.Y. GetTimeX, GetXTime and the outline
 * lookups therefore all read the origin and zoom fields, which every SetView call clamps and
 * coerces. Changes to the outline collection or the timeline graph, and every view change, run
 * UpdateState, which recomputes Duration and refreshes the animation service, ruler and scroll
 * bars. DrawView paints the grid, lets a nested visitor draw each row, then draws the time
 * pointer; FindKeyFrames hit-tests with the same geometry.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
	public class TimelineDrawingViewModel : DrawingViewModel
	{
		/// <summary>
		/// Height of one outline row in view units; row i spans origin.Y + i × LineHeight to the
		/// next row, and key frames sit at its middle.
		/// </summary>
		public double LineHeight
		{
			get;
			set;
		} = 24;

		/// <summary>
		/// Horizontal padding added on the left of time zero by GetTimeX and counted twice, for
		/// both sides, in the timeline page width.
		/// </summary>
		public double TimelineMargin = 30;

		/// <summary>
		/// Top-left offset of the content in view units. CoerceOrigin keeps each component at 0 or
		/// below, so content only ever scrolls left and up.
		/// </summary>
		private Vector2D origin;
		private Vector2D clientSize;
		private Zoom zoom = new Zoom(ZoomMode.Scale, 1);
		private TimelineViewScrollBarModel horizontalScrollBar;
		private TimelineViewScrollBarModel verticalScrollBar;
		private readonly FillPattern gridFill = new SolidFill(Color.FromArgb(0xff, 0xf0, 0xf0, 0xf0));
		private readonly Pen gridPen = new Pen(new SolidFill(Color.FromArgb(0xff, 0xaa, 0xaa, 0xaa)));
		private readonly Pen minorGridPen = new Pen(new SolidFill(Color.FromArgb(0xff, 0xdc, 0xdc, 0xdc)));
		private readonly Pen pointerPen = new Pen(new SolidFill(Color.FromArgb(0xff, 248, 97, 34)));

		/// <summary>
		/// Subscribes to outline and graph changes so the cached Duration and the scroll ranges
		/// follow edits to the timeline. Timeline is assigned before Duration because GetEndTime is
		/// read from it.
		/// </summary>
		public TimelineDrawingViewModel(IContainer container, SceneTimeline timeline, TimelineOutlineModel outlineModel) : base(container)
		{
			Timeline = timeline;
			Duration = Timeline.GetEndTime();
			OutlineModel = outlineModel;
			OutlineModel.Outlines.CollectionChanged += Outlines_CollectionChanged;
			Timeline.GraphChanged += Timeline_GraphChanged;
			horizontalScrollBar = new TimelineViewScrollBarModel(this, Direction.Horizontal);
			verticalScrollBar = new TimelineViewScrollBarModel(this, Direction.Vertical);
			Ruler = new TimelineViewRulerModel(this);
			AnimationService = Container.Resolve<AnimationService>();
			SelectionService = Container.Resolve<Belrelio.Drawing.SelectionService>();
		}

		/// <summary>
		/// Shared refresh run after every view change and every model change. Duration feeds
		/// ZoomedTimelineSize, so it must be recomputed before the scroll bars are told to update.
		/// </summary>
		private void UpdateState()
		{
			Duration = Timeline.GetEndTime();
			AnimationService.UpdateState();
			Ruler.RaiseInvalidate();
			RaiseUpdateScrollBars();
		}

		private void Outlines_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UpdateState();
		}

		private void Timeline_GraphChanged(object sender, GraphChangedEventArgs e)
		{
			UpdateState();
		}

		public AnimationService AnimationService
		{
			get;
		}

		public SceneTimeline Timeline
		{
			get;
		}

		public TimelineOutlineModel OutlineModel
		{
			get;
		}

		public Belrelio.Drawing.SelectionService SelectionService
		{
			get;
		}

		internal int Duration
		{
			get;
			private set;
		}

		/// <summary>
		/// Unzoomed extent: duration plus 5000 extra time units plus both margins, by one row per
		/// outline. The height never depends on zoom.
		/// </summary>
		internal Vector2D TimelineSize => new Vector2D(Duration + 5000 + 2 * TimelineMargin, OutlineModel.Outlines.Count * LineHeight);
		/// <summary>
		/// Extent in view units, used to coerce the origin. For example, Duration 10000 at scale 1
		/// gives (15000 × 0.1) + 60 = 1560 wide.
		/// </summary>
		internal Vector2D ZoomedTimelineSize => new Vector2D((Duration + 5000) * Zoom.Scale * 0.1 + 2 * TimelineMargin, OutlineModel.Outlines.Count * LineHeight);

		public override Vector2D Origin
		{
			get => origin;
			// Routed through SetView with the current scale, so the new origin is clamped by
			// CoerceOrigin instead of being stored as given.
			set
			{
				if (origin != value)
					SetView(new Zoom(ZoomMode.Scale, zoom.Scale), value);
			}
		}

		public override Zoom Zoom
		{
			get => zoom;
			set
			{
				SetView(value, origin);
			}
		}

		/// <summary>
		/// Zooms around the time pointer when its x lies strictly inside the window, so the current
		/// time stays in place; otherwise it zooms around the window's center.
		/// </summary>
		public double CenterZoom
		{
			get => zoom.Scale;
			set
			{
				if (zoom.Scale != value)
				{
					double x = GetTimeX(AnimationService.Time);

					if (x > 0 && x < ClientSize.X)
						ChangeZoom(new Vector2D(x, ClientSize.Y / 2), value);
					else
						ChangeZoom(ClientSize / 2, value);
				}
			}
		}

		public override Vector2D ClientSize
		{
			get => clientSize;
			// A resize re-runs SetView so the origin is re-coerced against the new window size.
			set
			{
				if (clientSize != value)
				{
					clientSize = value;
					SetView();
				}
			}
		}

		/// <summary>
		/// Zooms so that the whole timeline duration fits horizontally within the current window.
		/// </summary>
		public void ZoomToFit()
		{
			// Picks the scale at which duration plus 500 units spans the window minus both
			// margins. For example, an 800-wide window and Duration 9500 give 740 / (10000 × 0.1)
			// = 0.74. Origin.X 0 puts time zero at the left margin, and SetView still clamps the
			// scale.
			double height = (ClientSize.X - 2 * TimelineMargin) / ((Duration + 500) * 0.1);
			SetView(new Zoom(height), new Vector2D(0, Origin.Y));
		}

		/// <summary>
		/// Establishes the view according to settings in <see cref="Zoom"/> property
		/// and <see cref="Origin"/> property.
		///
		/// </summary>
		public void SetView()
		{
			SetView(Zoom, Origin, ClientSize / 2);
		}

		/// <summary>
		/// Establishes the view according to the specified values.
		/// </summary>
		/// <param name="newZoom">The zoom to use.</param>
		/// <param name="newOrigin">The origin to use, in normalized coordinates.</param>
		public void SetView(Zoom newZoom, Vector2D newOrigin)
		{
			SetView(newZoom, newOrigin, ClientSize / 2);
		}
		/// <summary>
		/// Core view update: clamps the zoom, adjusts and coerces the origin, then raises change
		/// notifications and refreshes dependent state. The center is the view point the caller
		/// zoomed around.
		/// </summary>
		public void SetView(Zoom newZoom, Vector2D newOrigin, Vector2D center)
		{
			zoom = GetEffectiveZoom(newZoom);
			RaisePropertyChanged(nameof(Zoom));
			RaisePropertyChanged(nameof(CenterZoom));

			// The requested scale was clamped, so the horizontal origin the caller computed for the requested
			// scale is rescaled around the center to match the scale actually applied. Without
			// this, zooming past a limit would shift the view.
			if (newZoom.Scale > MaxZoom || newZoom.Scale < MinZoom)
			{
				// Example: requested scale 20 clamped to 10, center.X 250, newOrigin.X −350. Here
				// diff = 600 × 0.5 = 300, so origin.X becomes −50. Only X is rescaled, because
				// zoom does not affect the vertical layout.
				Vector2D diff = (center - newOrigin) * (zoom.Scale / newZoom.Scale);
				newOrigin = new Vector2D((center - diff).X, newOrigin.Y);
			}

			Vector2D pageSize = ZoomedTimelineSize;
			Vector2D clientSize = ClientSize;
			origin = newOrigin;
			CoerceOrigin(pageSize, clientSize, Direction.Horizontal);
			CoerceOrigin(pageSize, clientSize, Direction.Vertical);

			RaisePropertyChanged(nameof(Origin));
			UpdateState();
		}

		/// <summary>
		/// Clamps one axis of origin into [clientSize − pageSize, 0], or pins it to 0 when the
		/// content is smaller than the window. For example, page 800 and client 500 allow −300 to
		/// 0, so −400 becomes −300. Page 400 against client 500 gives 0.
		/// </summary>
		private void CoerceOrigin(Vector2D pageSize, Vector2D clientSize, Direction d)
		{
			if (pageSize[d] < clientSize[d])
				origin[d] = 0;
			else if (origin[d] > 0)
				origin[d] = 0;
			else if (origin[d] < clientSize[d] - pageSize[d])
				origin[d] = clientSize[d] - pageSize[d];
		}

		public override double MaxZoom => 10;

		public override double MinZoom => 0.01;

		public override IScrollBarModel HorizontalScrollBar => horizontalScrollBar;

		public override IScrollBarModel VerticalScrollBar => verticalScrollBar;

		public TimelineViewRulerModel Ruler
		{
			get;
		}

		/// <summary>
		/// Scales the distance from the origin to the center by the new-to-old scale ratio and
		/// keeps the vertical origin. For example, center.X 250, origin.X −50 and scale 1 → 2 give
		/// diff 600 and newOrigin.X −350. SetView then clamps and coerces the result.
		/// </summary>
		public override void ChangeZoom(Vector2D center, double scale)
		{
			Vector2D offsetDifference = (center - Origin) * (scale / Zoom.Scale);
			Vector2D newOrigin = new Vector2D((center - offsetDifference).X, origin.Y);
			Zoom newZoom = new Zoom(scale);
			SetView(newZoom, newOrigin, center);
		}

		public override void ChangeZoomAndPan(Vector2D center, double scale, Vector2D pan)
		{
			Vector2D offsetDifference = (center - Origin) * (scale / Zoom.Scale);
			// Same computation as ChangeZoom, with the pan offset added to the whole new origin
			// before SetView coerces it.
			Vector2D newOrigin = new Vector2D((center - offsetDifference).X, origin.Y) + pan;
			Zoom newZoom = new Zoom(scale);
			SetView(newZoom, newOrigin, center);
		}

		public override Zoom GetEffectiveZoom(Zoom newZoom)
		{
			// Always returns a Scale-mode zoom whose scale is clamped to [MinZoom, MaxZoom], that
			// is [0.01, 10], whatever mode the input had.
			return new Zoom(ZoomMode.Scale, Math.Max(MinZoom, Math.Min(MaxZoom, newZoom.Scale)));
		}

		public override void PanView(Vector2D pan)
		{
			// Goes through the Origin setter, so panning past the content edges is clamped by
			// CoerceOrigin.
			Origin = Origin + pan;
		}

		public override void DrawBackground(IDrawingContext context)
		{
		}

		public override void DrawOverlay(IDrawingContext context)
		{
			IViewService viewService = Container.Resolve<IViewService>();
			// Overlay drawing is delegated to the current tool of the view service resolved from
			// the container on each call.
			viewService.Tool.DrawOverlay(context);
		}

		public override void DrawView(IDrawingContext context, ViewPart part)
		{
			// Order matters: the background and grid are painted first, row content over them, and
			// the time pointer last so it stays on top.
			context.DrawRectangle(Vector2D.Empty, ClientSize, 0, FillPattern.White, null);
			DrawHorizontalGrid(context);
			DrawVerticalGrid(context);
			var helper = new TimelineDrawHelper(this, context);
			for (int i = 0; i < OutlineModel.Outlines.Count; i++)
			{
				var o = OutlineModel.Outlines[i];
				// Sets the vertical center of row i before Accept dispatches to the matching Visit
				// overload, which draws at helper.Y.
				helper.Y = (i + 0.5) * LineHeight + origin.Y;
				o.Timeline.Accept(helper);
			}

			// Draws time pointer
			double x = GetTimeX(AnimationService.Time);
			context.DrawLine(new Vector2D(x, 0), new Vector2D(x, ClientSize.Y), pointerPen);
		}

		private void DrawVerticalGrid(IDrawingContext context)
		{
			// Major grid spacing in time units: it starts at 1000 and grows tenfold until major
			// lines are at least 100 view units apart. At scale 1, 1000 × 0.1 = 100, so n stays
			// 1000. At scale 0.5 it becomes 10000, so lines are 500 apart.
			int n = 1000;

			while (n * 0.1 * zoom.Scale < 100)
				n *= 10;

			// Integer division makes the first major line the one at or before the left window
			// edge, never before time zero.
			int t = Math.Max(0, GetXTime(0)) / n;
			double x = 0;

			// Each pass draws one major line and nine minor lines at tenths of n. The loop test
			// reads x from the last minor line drawn, so drawing continues until that line reaches
			// the right edge.
			do
			{
				x = GetTimeX(t * n);
				context.DrawLine(new Vector2D(x, 0), new Vector2D(x, ClientSize.Y), gridPen);

				for (int i = 1; i < 10; i++)
				{
					x = GetTimeX(t * n + i * n / 10);
					context.DrawLine(new Vector2D(x, 0), new Vector2D(x, ClientSize.Y), minorGridPen);
				}

				t++;
			} while (x < ClientSize.X);
		}

		private void DrawHorizontalGrid(IDrawingContext context)
		{
			int n = 0;
			double y;

			// Shades every second row band. Because origin.Y is at most 0, origin.Y % LineHeight
			// lies in (−LineHeight, 0]. For example, origin.Y −30 with height 24 gives −6, so
			// bands start at −6, 42, 90 and so on until the window's bottom.
			while (n * LineHeight <= ClientSize.Y)
			{
				y = Math.Ceiling(n * LineHeight + origin.Y % LineHeight);
				context.DrawRectangle(new Vector2D(0, y), new Vector2D(ClientSize.X, LineHeight), 0, gridFill, null);
				n += 2;
			}
		}

		/// <summary>
		/// Example: Origin.X −200, scale 2, margin 30 and time 1500 give −200 + 300 + 30 = 130.
		/// </summary>
		internal double GetTimeX(int time)
		{
			return Origin.X + time * 0.1 * Zoom.Scale + TimelineMargin;
		}

		internal double GetOutlineY(int index, double portion) => origin.Y + (index + portion) * LineHeight;

		/// <summary>
		/// Inverse of GetTimeX, truncated to an int: x 130 with the same view gives (130 + 200 −
		/// 30) / 2 × 10 = 1500.
		/// </summary>
		internal int GetXTime(double x)
		{
			return (int)(((x - Origin.X - TimelineMargin) / Zoom.Scale) * 10);
		}

		/// <summary>
		/// Maps a view y to a row index, or −1 when outside the rows. With lastOutlineToBottom,
		/// points below the last row map to the last row, which lets a selection rectangle
		/// extending below the rows still reach them.
		/// </summary>
		internal int GetOutlineIndex(double y, bool lastOutlineToBottom = false)
		{
			int n = (int)((y - origin.Y) / LineHeight);

			if (n >= 0 && n < OutlineModel.Outlines.Count)
				return n;
			else if (lastOutlineToBottom && n >= OutlineModel.Outlines.Count)
				return OutlineModel.Outlines.Count - 1;

			return -1;
		}

		internal TimelineOutline GetOutline(double y)
		{
			int n = (int)((y - origin.Y) / LineHeight);

			if (n >= 0 && n < OutlineModel.Outlines.Count)
				return OutlineModel.Outlines[n];

			return null;
		}

		/// <summary>
		/// Hit test within 10 view units of a key frame's center. Rows holding key frames directly
		/// return the first hit found scanning from the end of the list. Element rows pick the
		/// largest matching time among their child key frame timelines and return every key frame
		/// AnimationUtilities finds at that time. With no hit, the result is empty.
		/// </summary>
		public IEnumerable<KeyFrame> FindKeyFrames(Vector2D point)
		{
			double tolerance = 10;
			TimelineOutline outline = GetOutline(point.Y);

			if (outline != null)
			{
				if (outline.Timeline is KeyFrameTimeline keyFrameTimeline)
				{
					double y = (OutlineModel.Outlines.IndexOf(outline) + 0.5) * LineHeight + origin.Y;

					for (int i = keyFrameTimeline.KeyFrames.Count - 1; i >= 0; i--)
					{
						if ((new Vector2D(GetTimeX(keyFrameTimeline.KeyFrames[i].Time), y) - point).Length < tolerance)
							return new[] { keyFrameTimeline.KeyFrames[i] };
					}
				}
			}

			if (outline != null)
			{
				if (outline.Timeline is ElementTimeline elementTimeline)
				{
					double y = (OutlineModel.Outlines.IndexOf(outline) + 0.5) * LineHeight + origin.Y;
					int? time = null;

					foreach (var timeline in elementTimeline.Timelines)
					{
						if (timeline is KeyFrameTimeline keyFrameTimeline)
						{
							for (int i = keyFrameTimeline.KeyFrames.Count - 1; i >= 0; i--)
							{
								if ((new Vector2D(GetTimeX(keyFrameTimeline.KeyFrames[i].Time), y) - point).Length < tolerance)
								{
									// Within one child, the break keeps only the last-listed
									// match. Across children, Math.Max keeps the latest time; −1
									// stands for no time found yet.
									time = Math.Max(time ?? -1, keyFrameTimeline.KeyFrames[i].Time);
									break;
								}
							}
						}
					}

					if (time != null)
						return AnimationUtilities.FindAllKeyFrames(elementTimeline, time.Value);
				}
			}

			return Enumerable.Empty<KeyFrame>();
		}

		/// <summary>
		/// Collects key frames whose drawn centers, at mid-row height, fall inside the rectangle.
		/// The top edge must land on a row, or nothing is returned. The bottom edge is clamped to
		/// the last row. For element rows, the children's key frames are tested at the element
		/// row's height.
		/// </summary>
		public IEnumerable<KeyFrame> FindKeyFrames(Rectangle2D rectangle)
		{
			List<KeyFrame> result = new List<KeyFrame>();

			int topOutlineIndex = GetOutlineIndex(rectangle.Top);
			int bottomOutlineIndex = GetOutlineIndex(rectangle.Bottom, true);

			if (topOutlineIndex != -1 && bottomOutlineIndex != -1)
			{
				for (int i = topOutlineIndex; i <= bottomOutlineIndex; i++)
				{
					var timeline = OutlineModel.Outlines[i].Timeline;

					if (timeline is KeyFrameTimeline keyFrameTimeline)
					{
						double y = (i + 0.5) * LineHeight + origin.Y;

						foreach (var keyFrame in keyFrameTimeline.KeyFrames)
						{
							double x = GetTimeX(keyFrame.Time);

							if (rectangle.Contains(new Vector2D(x, y)))
								result.Add(keyFrame);
						}
					}
					else if (timeline is ElementTimeline elementTimeline)
					{
                        double y = (i + 0.5) * LineHeight + origin.Y;

                        foreach (var timeline1 in elementTimeline.Timelines)
                        {
                            if (timeline1 is KeyFrameTimeline childKeyFrameTimeline)
                            {
								foreach (var keyFrame in childKeyFrameTimeline.KeyFrames)
								{
									double x = GetTimeX(keyFrame.Time);

									if (rectangle.Contains(new Vector2D(x, y)))
										result.Add(keyFrame);
								}
							}
                        }
                    }
				}
			}
			
			// Distinct removes a key frame added more than once.
			return result.Distinct();
		}

		// The timeline is drawn and hit in view coordinates and holds no drawing elements, so the
		// model coordinates are the view coordinates.
		public override IDrawingElement HitTest(Vector2D point, double tolerance) => null;

		public override IEnumerable<IDrawingElement> GetElementsOnSurface(bool internalObjects) => Enumerable.Empty<IDrawingElement>();

		public override IEnumerable<IDrawingElement> HitTestAll(Vector2D point, double tolerance = 6) => Enumerable.Empty<IDrawingElement>();

		/// <summary>
		/// These identity conversions follow from the model coordinates being the view coordinates,
		/// and the empty hit tests from the surface holding no drawing elements.
		/// </summary>
		public override Rectangle2D ToModel(Rectangle2D rect) => rect;

		public override Vector2D ToView(Vector2D point) => point;

		public override Rectangle2D ToView(Rectangle2D rect) => rect;

		public override Vector2D ToModel(Vector2D point) => point;

		public override Vector2D SizeToModel(Vector2D size) => size;

		public override Vector2D SizeToView(Vector2D size) => size;

		public override double SizeToModel(double size) => size;

		public override double SizeToView(double size) => size;

		public override IRootDrawingElement GetRootElement() => null;

		public override void EnsureVisible(Rectangle2D rect)
		{
		}

		public override void ZoomToRegion(Rectangle2D region)
		{
		}

		public override void PageDown()
		{
		}

		public override void PageEnd()
		{
		}

		public override void PageHome()
		{
		}

		public override void PageUp()
		{
		}

		/// <summary>
		/// Visitor that draws one row at the vertical position Y set by DrawView. Element rows get
		/// a summary bar with combined key frame markers. Key frame timelines get a bar with one
		/// small marker per key frame.
		/// </summary>
		private class TimelineDrawHelper : ITimelineVisitor
		{
			private IDrawingContext context;
			private bool showValues = false;

			public TimelineDrawHelper(TimelineDrawingViewModel owner, IDrawingContext context)
			{
				Owner = owner;
				this.context = context;
			}

			private TimelineDrawingViewModel Owner
			{
				get;
			}

			public double Y
			{
				get;
				set;
			}

			public void Visit(SceneTimeline timeline)
			{
			}

			/// <summary>
			/// Draws a 10-high bar from start to end time, clipped to the window, and skips it when
			/// the clipped span is empty.
			/// </summary>
			public void Visit(ElementTimeline timeline)
			{
				if (timeline.Timelines.Count > 0)
				{
					int startTime = timeline.GetStartTime();
					int endTime = timeline.GetEndTime();
					
					if (startTime <= endTime)
					{
						double x1 = Math.Max(Owner.GetTimeX(startTime), 0);
						double x2 = Math.Min(Owner.GetTimeX(endTime), Owner.ClientSize.X);

						if (x1 < x2)
							context.DrawRectangle(new Vector2D(x1, Y - 5), new Vector2D(x2 - x1, 10), 3, FillPattern.LightGray, null);

						// Starting at −1 and feeding each returned time back in walks the
						// element's key frame times in the order AnimationUtilities returns them,
						// stopping when it returns null.
						int? time = -1;

						while (time != null)
						{
							time = AnimationUtilities.GetElementNextKeyFrameTime(timeline, time.Value);

							if (time != null)
							{
								bool allSelected = false;
								bool anySelected = false;

								foreach (var item in Owner.SelectionService.Selection.OfType<KeyFrame>())
								{
									if (item.Time == time)
										anySelected = true;
								}

								// A 16×16 marker is red only if every key frame at that time is
								// selected. The cheap check on the selection first skips the full
								// lookup when no selected key frame has that time.
								if (anySelected)
									allSelected = AnimationUtilities.FindAllKeyFrames(timeline, time.Value).All(keyFrame => Owner.SelectionService.Selection.Contains(keyFrame));

								var fill = allSelected ? FillPattern.Red : FillPattern.White;
								var p = new Vector2D(Owner.GetTimeX(time.Value), Y) - new Vector2D(8, 8);
								context.DrawEllipse(p, new Vector2D(16, 16), fill, Pen.DarkGray);
							}
						}
					}
				}
			}

			/// <summary>
			/// Shared by all key frame timeline kinds: a clipped bar as for elements, then a 10×10
			/// marker per key frame, red when that key frame itself is in the selection.
			/// </summary>
			private void VisitKeyFrames(KeyFrameTimeline timeline)
			{
				if (timeline.KeyFrames.Count > 0)
				{
					int startTime = timeline.GetStartTime();
					int endTime = timeline.GetEndTime();
					double x1 = Math.Max(Owner.GetTimeX(startTime), 0), x2 = Math.Min(Owner.GetTimeX(endTime), Owner.ClientSize.X);

					if (x1 < x2)
						context.DrawRectangle(new Vector2D(x1, Y - 5), new Vector2D(x2 - x1, 10), 3, FillPattern.LightGray, null);

					foreach (var item in timeline.KeyFrames)
					{
						var fill = Owner.SelectionService.Selection.Contains(item) ? FillPattern.Red : FillPattern.White;
						var p = new Vector2D(Owner.GetTimeX(item.Time), Y);
						context.DrawEllipse(p - new Vector2D(5, 5), new Vector2D(10, 10), fill, Pen.DarkGray);
					}
				}
			}

			public void Visit(PropertyTimeline timeline)
			{
				VisitKeyFrames(timeline);
			}

			public void Visit(StrokeDrawTimeline timeline)
			{
				VisitKeyFrames(timeline);
			}

			public void Visit(MotionPathTimeline timeline)
			{
				VisitKeyFrames(timeline);
			}

			public void Visit(SequenceTimeline timeline)
			{
				VisitKeyFrames(timeline);
			}

			// Draw a key frame value
			private readonly Font keyFrameValueFont = new Font("Arial", 10, false, false);

			/// <summary>
			/// Draws a value label right of a key frame center, skipping Fill and Stroke.
			/// FrameValue is cast to double, so other properties must hold doubles. ScaleX, ScaleY
			/// and Opacity show as percentages: 0.5 becomes "50%", and "####0.##" keeps at most two
			/// decimals, so 1.234 shows as 1.23.
			/// </summary>
			private void DrawKeyFrameValue(IDrawingContext context, Vector2D center, string propertyName, KeyFrame keyFrame)
			{
				if (propertyName == "Fill" || propertyName == "Stroke")
					return;

				double value = (double)keyFrame.FrameValue;
				string valueText = value.ToString("####0.##");

				if (propertyName == "ScaleX" || propertyName == "ScaleY" || propertyName == "Opacity")
					valueText = (value * 100).ToString("####0.##") + "%";

				var textSize = context.MeasureText(valueText, keyFrameValueFont, null);
				var textLocation = center + new Belrelio.Vector2D(10, textSize.Y / 2);
				// The box is 4 units larger than the text and starts 2 units left of it, leaving a
				// 2-unit margin on each side.
				var rectSize = textSize + new Vector2D(4, 4);
				var rectLocation = center + new Vector2D(8, rectSize.Y / 2);
				context.DrawRectangle(rectLocation, rectSize, 0, FillPattern.White, Pen.DarkGray);
				context.DrawText(valueText, textLocation, TextAlign.Left, keyFrameValueFont, FillPattern.Black, null);
			}
		}
	}
}
