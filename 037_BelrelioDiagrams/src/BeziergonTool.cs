/*
 * Runs an interactive editor for beziergon shapes. A press can add a point to the one selected
 * open shape, start a new shape, start moving a closed shape, or, when given a point index, start
 * dragging the selected points; mouse moves and the release then finish that drag inside one
 * ChangeTracker transaction. Each unlocked selected beziergon gets a cached BeziergonAdornerGroup,
 * and its SelectedSet of point indices drives deleting, moving, breaking and mode changes. A
 * separate curve drag, run by CurveMoveManipulator, bends one segment and inserts a point when the
 * press barely moves. SwitchOn hooks selection changes and shows adorners, and SwitchOff undoes
 * both and drops the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	public class BeziergonTool : ManipulationTool
	{
		/// <summary>
		/// Model-space distance within which releasing a dragged end point on the opposite end
		/// closes the shape.
		/// </summary>
		private const double MaximumDistForClosing = 15;

		/// <summary>
		/// Model-space radius used by a right click to find the point it is aimed at.
		/// </summary>
		private const double MaximumDistForContextMenu = 15;

		/// <summary>
		/// Index of the point being dragged, or -1. PointMoveEnd reads it to decide whether the
		/// dragged point was the first or the last.
		/// </summary>
		private int pointMoveIndex = -1;

		/// <summary>
		/// Model position of the press. The closing rule compares it with the release position to
		/// catch a click on the first point that does not move.
		/// </summary>
		private Vector2D startPos;

		/// <summary>
		/// Last model position seen during a drag. Each move applies only the change since this
		/// value, so the moves add up.
		/// </summary>
		private Vector2D endPos;

		/// <summary>
		/// Add-point mode. While it is set, a press on a single open shape appends a point. Any
		/// selection change clears it.
		/// </summary>
		private bool readyToAddPoint;

		/// <summary>
		/// Lazily filled cache of adorner groups, so each shape keeps one group and that group's
		/// point selection.
		/// </summary>
		private readonly Dictionary<Beziergon, BeziergonAdornerGroup> adorners = new Dictionary<Beziergon, BeziergonAdornerGroup>();

		/// <summary>
		/// Groups whose SelectedSetChanged is currently subscribed. The set keeps any group from
		/// being subscribed twice.
		/// </summary>
		private readonly HashSet<BeziergonAdornerGroup> signedGroups = new HashSet<BeziergonAdornerGroup>();

		private BeziergonToolMode mode;

		public BeziergonTool(IContainer container, Tool nextTool = null)
			: base(container)
		{
			NextTool = nextTool;
			mode = BeziergonToolMode.None;
		}

		private IEnumerable<Beziergon> GetBeziergonList()
		{
            // Filters to unlocked beziergons. The query runs again on each enumeration, so callers
            // always see the current selection.
            return SelectionService.Selection.OfType<Beziergon>().Where(b => !b.IsLocked);
		}

		private int BeziergonCount
		{
			get
			{
				return GetBeziergonList().Count();
			}
		}

		private BeziergonAdornerGroup GetAdornerGroup(Beziergon beziergon)
		{
			// Builds the group on first request. Entries are only dropped all at once in
			// SwitchOff.
			if (!adorners.ContainsKey(beziergon))
				adorners[beziergon] = new BeziergonAdornerGroup(Container, beziergon, this);
			return adorners[beziergon];
		}

		public Tool NextTool { get; private set; }

		public override void MouseDown(MouseData data)
		{
			PointMoveStart(data, -1);
		}

		public override void MouseMove(MouseData data)
		{
			PointMoveProgress(data);
		}

		public override void MouseUp(MouseData data)
		{
			PointMoveEnd();
		}

		public override void MouseRightButtonUp(MouseData data)
		{
			if (mode != BeziergonToolMode.None)
				return;
			// Hit-tests with a tolerance of 2 at the view position, then keeps the first unlocked
			// selected beziergon that was hit.
			IList<IDrawingElement> hitList = HitTestAll(data.Position, 2.0, false);
			Beziergon beziergon = GetBeziergonList().FirstOrDefault(hitList.Contains);
			if (beziergon != null)
			{
				// item found
				Vector2D pos = ViewSurface.View.ToModel(data.Position);
				int index = -1;
				// The whole list is scanned, so when several points are within range the highest
				// index wins. It stays -1 when none is close, which shows only the shape's own
				// smart tags.
				for (int i = 0; i < beziergon.Points.Count; ++i)
				{
					if ((pos - beziergon.Points[i].Position).Length < MaximumDistForContextMenu)
						index = i;
				}
				ShowContextMenu(data, beziergon, index);
			}
		}

		private Vector2D GetMoveStep(KeyboardData data)
		{
			// Step size is 10 by default, 1 with Shift and 20 with Ctrl. Shift wins when both are
			// held.
			int s = 10;
			if (data.ShiftPressed)
				s = 1;
			else if (data.CtrlPressed)
				s = 20;
			double dx = 0.0;
			double dy = 0.0;

			switch (data.Key)
			{
				case Key.Up:
					dy = -s;
					break;
				case Key.Down:
					dy = s;
					break;
				case Key.Left:
					dx = -s;
					break;
				case Key.Right:
					dx = s;
					break;
			}
			return new Vector2D(dx, dy);
		}

		public override void KeyDown(KeyboardData data)
		{
			switch (data.Key)
			{
				case Key.Escape:
				case Key.Enter:
					SwitchToNextTool();
					data.Handled = true;
					break;
				case Key.Delete:
					DeleteSelectedPoints();
					data.Handled = true;
					break;
				case Key.Up:
				case Key.Down:
				case Key.Left:
				case Key.Right:
					SelectedMove(GetMoveStep(data));
					data.Handled = true;
					break;
			}
		}

		public override void SwitchOn()
		{
			base.SwitchOn();
			// A selection with no beziergon is cleared. An empty selection then turns on add-point
			// mode, so the first press starts a new shape.
			if (SelectionService.Selection.Count(element => element is Beziergon) == 0)
				SelectionService.Clear();
			if (SelectionService.Selection.Count == 0)
				ActivateAddPointMode();

			ViewSurface.SetCursor(CursorStyles.DrawNew, this);
			CreateAdorners();
			SelectionService.SelectionChanged += SelectionService_SelectionChanged;
			// Runs after the handler is hooked so the groups of the current selection are
			// subscribed right away.
			UpdateSignedGroups();
		}

		public override void SwitchOff()
		{
			// Unhooks before clearing the cache, so no selection change can rebuild groups that
			// are about to be dropped.
			SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
			HideAdorners();
			adorners.Clear();
			ClearSignedGroups();
			base.SwitchOff();
		}

		private void SwitchToNextTool()
		{
			// With no next tool, Escape, Enter or a press outside any shape leaves this tool
			// active.
			if (NextTool != null)
				Container.Resolve<IViewService>().Tool = NextTool;
		}

		private void SelectionService_SelectionChanged(object sender, EventArgs e)
		{
			CreateAdorners();
			// A new selection ends add-point mode. CreateBeziergon turns it back on after its own
			// Select call.
			readyToAddPoint = false;
			UpdateSignedGroups();
		}

		private void ClearSignedGroups()
		{
			foreach (var group in signedGroups)
				group.SelectedSetChanged -= BeziergonAdornerGroupOnSelectedSetChanged;
			signedGroups.Clear();
		}

		private void UpdateSignedGroups()
		{
			// Groups whose shape has left the selection are unsubscribed first. The selection is
			// then scanned with a plain type test, so locked beziergons are subscribed too.
			List<BeziergonAdornerGroup> markedAsDeleted = signedGroups.Where(adornerGroup => !SelectionService.Selection.Contains(adornerGroup.Element)).ToList();
			foreach (var group in markedAsDeleted)
			{
				signedGroups.Remove(group);
				group.SelectedSetChanged -= BeziergonAdornerGroupOnSelectedSetChanged;
			}
			foreach (var obj in SelectionService.Selection)
			{
				if (obj is Beziergon)
				{
					BeziergonAdornerGroup group = GetAdornerGroup(obj as Beziergon);
					if (!signedGroups.Contains(group))
					{
						signedGroups.Add(group);
						group.SelectedSetChanged += BeziergonAdornerGroupOnSelectedSetChanged;
					}
				}
			}
		}

		private void BeziergonAdornerGroupOnSelectedSetChanged(object sender, EventArgs eventArgs)
		{
			OnSelectedSetChanged();
		}

		public event EventHandler SelectedSetChanged;

		public void OnSelectedSetChanged()
		{
			// Copies the delegate before the null check so that an unsubscribe in between cannot
			// cause a null call.
			EventHandler changedEvent = SelectedSetChanged;
			if (changedEvent != null)
				changedEvent(this, EventArgs.Empty);
		}

		private void CreateAdorners()
		{
			// Adorners are hidden when the selection is empty or holds items not assignable to
			// IDrawingElement. Otherwise only unlocked beziergons get them.
			if (SelectionService.IsEmpty || !SelectionService.IsAssignable(typeof(IDrawingElement)))
				AdornersService.HideAdorners();
			else
			{
				ShowSelectionAdorners();
			}
		}

		private void ShowSelectionAdorners()
		{
			var adornerList = GetBeziergonList().Select(GetAdornerGroup).Cast<Adorner>().ToList();
			AdornersService.ShowAdorners(adornerList);
		}

		private void HideAdorners()
		{
			AdornersService.HideAdorners();
		}

		internal void AddPoint(Beziergon beziergon, Vector2D position, int index = -1)
		{
			// With index -1 a point is appended. With any other index a point is inserted into the
			// segment that starts at that index.
			int len = beziergon.Points.Count;
			if (index == -1)
			{
				// The default handle for the first point of an empty shape is 40 units along the x
				// axis.
				Vector2D direction = new Vector2D(40, 0);
				if (len > 0)
				{
					var lastPoint = beziergon.Points[len - 1];
					// The new handle is a third of the vector from the last point to the click.
					// For a last point at (0,0) and a click at (30,0), direction is (10,0), and a
					// sole first point is rebuilt with handles (-10,0) and (10,0).
					direction = -((lastPoint.Position - position) / 3);
					if (len == 1)
						// We should make first point nonsmooth
						beziergon.Points[0] = new BeziergonPoint
						{
							Position = lastPoint.Position,
							PreviousControlPointDisplacement = -direction,
							NextControlPointDisplacement = direction
						};
				}
				// With two or more points, the last point gets handles parallel to the line from
				// the second-to-last point to the click, at a third of its length. The new point's
				// handle comes from GeometryUtilities.Mirror applied to the last point's new next
				// control point.
				if (len > 1)
				{
					var lastPoint = beziergon.Points[len - 2];
					var not = -((lastPoint.Position - position) / 3);
					var pos = beziergon.Points[len - 1].Position;
					beziergon.Points[len - 1] = new BeziergonPoint
					{
						Position = pos,
						PreviousControlPointDisplacement = -not,
						NextControlPointDisplacement = not
					};
					direction = -(GeometryUtilities.Mirror(pos, position, pos + not) - position);
				}
				var p = new BeziergonPoint
				{
					Position = position,
					PreviousControlPointDisplacement = -direction,
					NextControlPointDisplacement = direction
				};
				beziergon.Points.Add(p);
				GetAdornerGroup(beziergon).SelectPoint(beziergon.Points.IndexOf(p), false);
			}
			else
			{
				// Insertion happens only when a following point exists. An index of len - 1 or
				// more changes nothing.
				if (index < len - 1)
				{
					var p1 = beziergon.Points[index];
					var p2 = beziergon.Points[index + 1];
					var a = p1.Position;
					var b = p1.GetNextControlPoint();
					var c = p2.GetPreviousControlPoint();
					var d = p2.Position;
					// The handles below are de Casteljau intermediate points at parameter t, found
					// for the clicked position. The new point's handles are stored relative to the
					// click.
					var t = GeometryUtilities.GetCubicBezierParameter(a, b, c, d, position);

					var p = new BeziergonPoint
					{
						Position = position,
						PreviousControlPointDisplacement = a * (1 - t) * (1 - t) + b * 2 * t * (1 - t) + c * t * t - position,
						NextControlPointDisplacement = b * (1 - t) * (1 - t) + c * 2 * t * (1 - t) + d * t * t - position
					};

					// Changing two points adjacent to new point
					beziergon.Points[index].NextControlPointDisplacement = a * (1 - t) + b * t - a;
					// Each neighbour's handle is shortened toward its point by the factor t. With
					// t = 0.5, a next handle of b - a becomes (b - a) / 2.
					beziergon.Points[index + 1].PreviousControlPointDisplacement = c * (1 - t) + d * t - d;
					beziergon.Points.Insert(index + 1, p);

					GetAdornerGroup(beziergon).SelectPoint(index + 1, false);
				}
			}
		}

		private void CreateBeziergon()
		{
			Beziergon b = new Beziergon();
			ViewSurface.View.GetRootElement().Elements.Add(b);
			SelectionService.Select(b, SelectionMode.Single);
			// Set after Select, so the flag stays on even if that call raises SelectionChanged,
			// whose handler clears it.
			readyToAddPoint = true;
		}

		private void DeleteBeziergon(Beziergon beziergon)
		{
			beziergon.Parent.Elements.Remove(beziergon);
			SelectionService.Select(beziergon, SelectionMode.Remove);
		}

		private void DeletePoint(Beziergon beziergon, int index)
		{
			// Deleting from a shape with one point or none removes the whole shape. An
			// out-of-range index is ignored.
			if (beziergon.Points.Count <= 1)
				DeleteBeziergon(beziergon);
			else
			{
				if (index >= 0 && index < beziergon.Points.Count)
				{
					beziergon.Points.RemoveAt(index);
				}
			}
		}

		public int SelectedPointsCount()
		{
			return GetBeziergonList().Sum(beziergon => GetAdornerGroup(beziergon).SelectedSet.Count);
		}

		public void DeleteSelectedPoints()
		{
			ChangeTracker.BeginTransaction();
			bool deleted = false;
			foreach (var beziergon in GetBeziergonList())
			{
				var selectedList = GetAdornerGroup(beziergon).SelectedSet.ToList();
				// Sorting ascending and removing from the end keeps the pending indices valid. For
				// {1, 3}, 3 is removed first, so 1 still names the same point.
				selectedList.Sort();
				for (int i = selectedList.Count - 1; i >= 0; --i)
					if (selectedList[i] < beziergon.Points.Count)
					{
						beziergon.Points.RemoveAt(selectedList[i]);
						deleted = true;
					}
				GetAdornerGroup(beziergon).SelectClear();
			}
			// When no selected point could be removed, the key deletes all the shapes in the list
			// instead.
			if (!deleted)
			{
				// Delete all beziergons
				var beziergonList = GetBeziergonList();
				foreach (var beziergon in beziergonList)
				{
					beziergon.Parent.Elements.Remove(beziergon);
					deleted = true;
				}
				SelectionService.Clear();
			}
			// Commits only if something was removed, so a Delete that does nothing leaves no undo
			// entry.
			if (deleted)
				ChangeTracker.CommitTransaction();
			else
				ChangeTracker.RollbackTransaction();
		}

		internal void ClearSelectedPoints()
		{
			foreach (var beziergon in GetBeziergonList())
			{
				GetAdornerGroup(beziergon).SelectClear();
			}
		}

		private void SelectedMove(Vector2D delta)
		{
			ChangeTracker.BeginTransaction();
			if (delta.Length < 1e-9)
				return;
			// Counts the moved points. When none were selected, whole shapes are moved through
			// their IMoveBehaviour.
			int c = 0;
			foreach (var beziergon in GetBeziergonList())
			{
				foreach (var i in GetAdornerGroup(beziergon).SelectedSet)
				{
					++c;
					beziergon.Points[i].Position += delta;
				}
            }
            if (c == 0)
            {
                foreach (var beziergon in GetBeziergonList())
                {
                    var mb = Container.Resolve<IMoveBehaviour>(beziergon);
                    mb.StartTransform();
                    mb.Move(delta);
                    mb.EndTransform();
                }
            }

			ChangeTracker.CommitTransaction();
		}

		public void BreakAtSignleSelectedPoint()
		{
			// Only the first shape that has a selected point is broken, at the first index its
			// SelectedSet yields.
			foreach (var beziergon in GetBeziergonList())
			{
				var group = GetAdornerGroup(beziergon);
				if (group.SelectedSet.Count > 0)
				{
					BreakAtPoint(beziergon, group.SelectedSet.First());
					break;
				}
			}
		}

		private void BreakAtPoint(Beziergon beziergon, int index)
		{
			ChangeTracker.BeginTransaction();
			// A closed shape is opened by rotating its points so the break point comes first. For
			// 4 points and index 1, the order becomes 1,2,3,0. A copy of the break point, offset
			// toward the new last point by GetReScaleVector(10.0), is then appended as the new
			// end.
			if (beziergon.IsClosed && beziergon.Points.Count > 1)
			{
				beziergon.IsClosed = false;
				var pointList = beziergon.Points.ToList();
				for (int i = index; i < beziergon.Points.Count; ++i)
					beziergon.Points[i - index] = pointList[i].Clone();
				for (int i = 0; i < index; ++i)
					beziergon.Points[beziergon.Points.Count - index + i] = pointList[i].Clone();
				beziergon.Points.Add(pointList[index].IncreasePosition((beziergon.Points.Last().Position - pointList[index].Position).GetReScaleVector(10.0)));
			}
			else
			{
				// An open shape splits only at an interior point. For 5 points and index 2, b1
				// gets 0,1 and a copy of 2 shifted toward 1, and b2 gets a copy of 2 shifted
				// toward 3, then 3,4. Both keep the source style, and their names get suffixes 1
				// and 2.
				if (index > 0 && index < beziergon.Points.Count - 1)
				{
					var b1 = new Beziergon
					{
						StyleName = beziergon.StyleName,
						Stroke = beziergon.Stroke,
						StrokePattern = beziergon.StrokePattern,
						StrokeWidth = beziergon.StrokeWidth,
						Fill = beziergon.Fill,
						IsLayoutObstacle = beziergon.IsLayoutObstacle,
						IsSketch = beziergon.IsSketch,
						Opacity = beziergon.Opacity,
						Name = beziergon.Name + "1"
					};
					for (int i = 0; i < index; ++i)
						b1.Points.Add(beziergon.Points[i].Clone());
					b1.Points.Add(beziergon.Points[index].IncreasePosition((beziergon.Points[index - 1].Position - beziergon.Points[index].Position).GetReScaleVector(5.0)));

					var b2 = new Beziergon
					{
						StyleName = beziergon.StyleName,
						Stroke = beziergon.Stroke,
						StrokePattern = beziergon.StrokePattern,
						StrokeWidth = beziergon.StrokeWidth,
						Fill = beziergon.Fill,
						IsLayoutObstacle = beziergon.IsLayoutObstacle,
						IsSketch = beziergon.IsSketch,
						Opacity = beziergon.Opacity,
						Name = beziergon.Name + "2"
                    };
					b2.Points.Add(beziergon.Points[index].IncreasePosition((beziergon.Points[index + 1].Position - beziergon.Points[index].Position).GetReScaleVector(5.0)));
					for (int i = index + 1; i < beziergon.Points.Count; ++i)
						b2.Points.Add(beziergon.Points[i].Clone());
                    
					// The halves go to the view's root element, not to the source shape's parent.
					// The selection then swaps the source for both halves.
					ViewSurface.View.GetRootElement().Elements.Add(b1);
					ViewSurface.View.GetRootElement().Elements.Add(b2);
					beziergon.Parent.Elements.Remove(beziergon);
					SelectionService.Select(beziergon, SelectionMode.Remove);
					SelectionService.Select(b1);
					SelectionService.Select(b2);
				}
			}
			ChangeTracker.CommitTransaction();
		}

        private void ShowContextMenu(MouseData data, Beziergon beziergon, int index = -1)
        {
            var msp = Container.Resolve<ISmartTagExecutor>();
            var list = new List<SmartTagItem>();
            // Starts from the shape's own smart tags. Point items follow only when a point was
            // hit.
            Container.Resolve<ISmartTagsProvider>(beziergon).GetSmartTags(list);

            string GetUIString(string item, string @default)
            {
                return LocalizationManager.GetString("SmartTags", item, @default);
            }

            if (index != -1)
            {
                // point menu items
                if (index > 0 && index < beziergon.Points.Count - 1 || beziergon.IsClosed)
                {
                    if (list.Count > 0)
                        list.Add(new SmartTagSeparatorItem());
                    list.Add(new SmartTagCommandItem(GetUIString("BreakAtPoint", "Break at point"), () => BreakAtPoint(beziergon, index)));
                }
                list.Add(new SmartTagCommandItem(GetUIString("DeletePoint", "Delete point"), () => DeletePoint(beziergon, index)));
                if (list.Count > 0)
                    list.Add(new SmartTagSeparatorItem());
                // Each command captures beziergon and index, so it acts on the point that was
                // right-clicked. The current mode is left out of the choices.
                var mode = beziergon.Points[index].Mode;
                if (mode != BeziergonPointMode.Mirrored)
                    list.Add(new SmartTagCommandItem(GetUIString("BeziergonSymmetricMode", "Symmetric mode"), () => beziergon.Points[index].ChangeMode(BeziergonPointMode.Mirrored)));
                if (mode != BeziergonPointMode.Smooth)
                    list.Add(new SmartTagCommandItem(GetUIString("BeziergonSmoothMode", "Smooth mode"), () => beziergon.Points[index].ChangeMode(BeziergonPointMode.Smooth)));
                if (mode != BeziergonPointMode.NonSmooth)
                    list.Add(new SmartTagCommandItem(GetUIString("BeziergonIndependentMode", "Independent mode"), () => beziergon.Points[index].ChangeMode(BeziergonPointMode.NonSmooth)));
            }
            if (list.Count > 0)
                msp.ShowSmartTagsPopup(list, ViewSurface.View.UIElement, data.Position);
        }

        public void SetSelectedPointMode(BeziergonPointMode mode)
        {
			foreach (var beziergon in GetBeziergonList())
			{
				var group = GetAdornerGroup(beziergon);
				foreach (var i in group.SelectedSet)
				{
					// Indices outside the point list are skipped, the same as in
					// GetSelectedPointCount.
					if (i >= 0 && i < beziergon.Points.Count)
					{
						beziergon.Points[i].ChangeMode(mode);
					}
				}
			}
        }

		public int GetSelectedPointCount(BeziergonPointMode? mode = null)
		{
			int result = 0;
			foreach (var beziergon in GetBeziergonList())
			{
				var group = GetAdornerGroup(beziergon);
				foreach (var i in group.SelectedSet)
				{
					if (i >= 0 && i < beziergon.Points.Count)
					{
						// A null mode counts every valid selected index. Otherwise only points in
						// that mode are counted.
						if (beziergon.Points[i].Mode == mode || !mode.HasValue)
							++result;
					}
				}
			}
			return result;
		}

		public void ActivateAddPointMode()
		{
			readyToAddPoint = true;
		}

		internal void PointMoveStart(MouseData data, int index = -1)
		{
			IList<IDrawingElement> hitList = HitTestAll(data.Position, 2, false);
			// Outside add-point mode, a plain press selects the top hit. Pressing on empty space
			// or on a non-beziergon hands control to the next tool.
			if (!readyToAddPoint && index == -1)
			{
				if (hitList.Count == 0)
				{
					SwitchToNextTool();
					return;
				}
				IDrawingElement element = hitList.First();
				SelectionService.Select(element, SelectionMode.Single);
				if (!(element is Beziergon))
				{
					SwitchToNextTool();
					return;
				}
			}

			ChangeTracker.BeginTransaction();
			Vector2D pos = ViewSurface.View.ToModel(data.Position);
			startPos = pos;
			pointMoveIndex = index;

			if (index == -1)
			{
				// starting new beziergon
				bool addPoint = true;
				// A new shape is needed when zero or several beziergons are selected. With exactly
				// one, the press extends or moves it.
				bool needCreateObject = BeziergonCount != 1;

				// check if the only beziergon is already closed
				if (BeziergonCount == 1 && GetBeziergonList().First().IsClosed)
				{
					// mode = create new beziergon or attempt to move the existing one
					addPoint = false;
					var beziergon = GetBeziergonList().First();
					// For a single closed shape, a press on it moves the whole shape. A press
					// elsewhere starts a new shape.
					if (hitList.Contains(beziergon))
					{
						mode = BeziergonToolMode.MoveBeziergon;
						var mb = Container.Resolve<IMoveBehaviour>(beziergon);
						mb.StartTransform();
					}
					else
					{
						addPoint = true;
						needCreateObject = true;
					}
				}
				// With one open shape selected, a press only appends a point when add-point mode
				// is on. Otherwise the press changes nothing and its transaction is rolled back
				// below.
				if (!needCreateObject && !readyToAddPoint)
					addPoint = false;
				if (addPoint)
				{
					if (needCreateObject)
						CreateBeziergon();
					// Either the new shape or the only selected one. AddPoint selects the added
					// point, so the drag that follows moves it.
					Beziergon b = GetBeziergonList().First();
					AddPoint(b, pos, -1);
					// A positive index, as from a point adorner, starts dragging the selected
					// points directly.
					pointMoveIndex = b.Points.Count - 1;
					mode = BeziergonToolMode.MovePoints;
				}
			}
			else
				// index is set
				mode = BeziergonToolMode.MovePoints;
			endPos = pos;
			// PointMoveEnd closes the transaction and operation only when mode is not None, so a
			// press that moves nothing leaves none open.
			if (mode == BeziergonToolMode.None)
			{
				ChangeTracker.RollbackTransaction();
				return;
			}
			// The operation begun here is ended in PointMoveEnd, which also commits.
			ChangeTracker.BeginOperation();
		}

		internal void PointMoveProgress(MouseData data)
		{
			Vector2D pos = ViewSurface.View.ToModel(data.Position);
			// Applies only the change since the last event. Every selected point of every listed
			// shape moves, not only pointMoveIndex.
			Vector2D delta = pos - endPos;
			switch (mode)
			{
				case BeziergonToolMode.MovePoints:
					foreach (var beziergon in GetBeziergonList())
					{
						foreach (var i in GetAdornerGroup(beziergon).SelectedSet)
						{
							beziergon.Points[i].Position += delta;
						}
					}
					break;
				case BeziergonToolMode.MoveBeziergon:
					foreach (var beziergon in GetBeziergonList())
						Container.Resolve<ITransformer>(beziergon).Move(delta);
					break;
			}
			endPos = pos;
		}

		internal void PointMoveEnd()
		{
			if (mode != BeziergonToolMode.None)
			{
				ChangeTracker.EndOperation();
				if (mode == BeziergonToolMode.MovePoints)
				{
					// Closing is checked only when one shape has exactly one selected point and at
					// least 3 points.
					if (GetBeziergonList().Count(b => GetAdornerGroup(b).SelectedSet.Count > 0) == 1)
					{
						var beziergon = GetBeziergonList().First(b => GetAdornerGroup(b).SelectedSet.Count > 0);
						var group = GetAdornerGroup(beziergon);
						if (group.SelectedSet.Count == 1 && beziergon.Points.Count >= 3)
						{
							// depend close beziergon
							Vector2D first = beziergon.Points.First().Position;
							Vector2D last = beziergon.Points.Last().Position;
							bool isend = pointMoveIndex == beziergon.Points.Count - 1 && (endPos - first).Length < MaximumDistForClosing;
							// An end point closes the shape when dropped within 15 of the other
							// end. The first point also closes it when the press barely moved.
							bool isstart = pointMoveIndex == 0 && ((endPos - last).Length < MaximumDistForClosing || (endPos - startPos).Length < MaximumDistForClosing);

							if (isend || isstart)
							{
								beziergon.IsClosed = true;
								readyToAddPoint = false;
								// remove extra point
								if ((first - last).Length < MaximumDistForClosing)
									beziergon.Points.RemoveAt(beziergon.Points.Count - 1);
							}
						}
					}
				}
				if (mode == BeziergonToolMode.MoveBeziergon)
				{
					foreach (var beziergon in GetBeziergonList())
						Container.Resolve<IMoveBehaviour>(beziergon).EndTransform();
				}
				// Only the two drag modes commit. Any other non-None mode rolls back.
				if (mode == BeziergonToolMode.MovePoints || mode == BeziergonToolMode.MoveBeziergon)
					ChangeTracker.CommitTransaction();
				else
					ChangeTracker.RollbackTransaction();

				mode = BeziergonToolMode.None;
			}
		}

        internal void CurveMoveStart(MouseData data, Beziergon beziergon, int index)
        {
            // A curve drag still in progress is abandoned, and its edits are rolled back before
            // the new one starts.
            if (curveMoveManipulator != null)
            {
                curveMoveManipulator = null;
                ChangeTracker.EndOperation();
                ChangeTracker.RollbackTransaction();
            }

            curveMoveManipulator = new CurveMoveManipulator(beziergon, index);
            curveMoveManipulator.Start(ViewSurface.View.ToModel(data.Position));
            // An invalid manipulator opens no transaction, so the later move and end calls do
            // nothing.
            if (curveMoveManipulator.IsValid)
            {
                ChangeTracker.BeginTransaction();
                ChangeTracker.BeginOperation();
            }
            else
                curveMoveManipulator = null;
        }

        CurveMoveManipulator curveMoveManipulator;

        internal void CurveMoveProgress(MouseData data)
        {
            if (curveMoveManipulator != null)
                curveMoveManipulator.Progress(ViewSurface.View.ToModel(data.Position));
        }

        internal void CurveMoveEnd(MouseData data)
        {
            if (curveMoveManipulator != null)
            {
                var endpos = ViewSurface.View.ToModel(data.Position);
                // A press that moved less than 10 units counts as a click on the curve, so a point
                // is inserted there. The transaction also holds any small bending done during the
                // drag.
                if (curveMoveManipulator.NeedCreatePoint(endpos))
                    AddPoint(curveMoveManipulator.Beziergon, endpos, curveMoveManipulator.Index);
                curveMoveManipulator = null;
                ChangeTracker.EndOperation();
                ChangeTracker.CommitTransaction();
            }
        }

        internal class CurveMoveManipulator
        {
            /// <summary>
            /// Distance, in model units, under which a curve drag counts as a click.
            /// </summary>
            private const double MaximumDistForAddPoint = 10;

            public CurveMoveManipulator(Beziergon beziergon, int index)
            {
                Beziergon = beziergon;
                Index = index;
            }

            public Beziergon Beziergon { get; set; }
            public int Index { get; set; }

            #region Internal

            /// <summary>
            /// t0 is the curve parameter under the press. g and h are the cubic Bernstein weights
            /// of the segment's two inner control points at t0.
            /// </summary>
            private double t0, g, h;

            private Vector2D mouseStartPoint;

            private Vector2D ma, mb, mc, md;
            private Vector2D a, b, c, d;

            private void RecalcAbcd()
            {
                var p1 = Beziergon.Points[Index];
                // The modulo lets the last index address the closing segment of a closed shape,
                // which ends at point 0.
                var p2 = Beziergon.Points[(Index + 1) % Beziergon.Points.Count];
                a = p1.Position;
                b = p1.GetNextControlPoint();
                c = p2.GetPreviousControlPoint();
                d = p2.Position;
            }

            private void SaveMouseAbcd()
            {
                // Keeps the control points as they were at the press. Each Progress starts again
                // from them instead of from the previous step.
                ma = a;
                mb = b;
                mc = c;
                md = d;
            }

            private void LoadMouseAbcd()
            {
                a = ma;
                b = mb;
                c = mc;
                d = md;
            }

            #endregion

            public void Start(Vector2D position)
            {
                RecalcAbcd();
                SaveMouseAbcd();
                mouseStartPoint = position;
                t0 = GeometryUtilities.GetCubicBezierParameter(a, b, c, d, mouseStartPoint);
                // Clamping keeps g and h above zero, which Progress needs for its divisions. At t0
                // = 0.05, g + h = 3 t0 (1 - t0) = 0.1425.
                t0 = MathUtilities.Clamp(t0, 0.05, 0.95);
                g = 3 * t0 * (1 - t0) * (1 - t0);
                h = 3 * t0 * t0 * (1 - t0);
            }

            public void Progress(Vector2D position)
            {
                LoadMouseAbcd();
                Vector2D delta = position - mouseStartPoint;
                // The locals a and one stand for h and g, and they hide the fields a and b-to-d
                // names only as far as a goes, hence this.a below.
                double a = h;
                double one = g;
                // Moves b by g·delta/(g²+h²) and c by h·delta/(g²+h²), so the curve point at t0
                // shifts by exactly delta. At t0 = 0.5, g = h = 0.375, and each inner control
                // point moves by 1.33·delta.
                Vector2D bp = b + delta / (g + a / one * h);
                Vector2D cp = c + delta / (h + one / a * g);

                // The new control points are stored as displacements from their own end points,
                // which stay put.
                Beziergon.Points[Index].ChangeDisplacement(BeziergonControlPointKind.NextControl, bp - this.a);
                Beziergon.Points[(Index + 1) % Beziergon.Points.Count].ChangeDisplacement(BeziergonControlPointKind.PreviousControl, cp - this.d);
            }

            public bool NeedCreatePoint(Vector2D position)
            {
                return (position - mouseStartPoint).Length < MaximumDistForAddPoint;
            }

            public bool IsValid
            {
                get
                {
                    // With the clamp in Start, g + h equals 3 t0 (1 - t0), which is at least
                    // 0.1425 for any finite t0.
                    return Math.Abs(g + h) > 1.0e-9;
                }
            }
        }
	}
}
