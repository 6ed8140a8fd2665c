/*
 * Lets the user edit Bezier outlines interactively: presses add points, start new shapes, or drag
 * selected points or whole shapes, a drag on a segment bends it, and keys delete, nudge or leave
 * the tool. Each gesture runs inside a ChangeTracker transaction. PointMoveStart or CurveMoveStart
 * opens it, the Progress methods change geometry, and PointMoveEnd, CurveMoveEnd or MouseCancel
 * commits it or rolls it back, so those calls must come in start, progress, end order. The
 * editable shapes are the unlocked Beziergons in the current selection, and each one is paired
 * with a lazily created adorner group that holds its selected point indices. The tool relays those
 * groups' selection changes through its own SelectedSetChanged event and exposes CommonIsClosed,
 * ReadyToAddPoint and the other flags as notifying properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	public class BeziergonTool : ManipulationTool
	{
		/// <summary>
		/// Cache of adorner groups per shape, filled by GetAdornerGroup and emptied in SwitchOff;
		/// entries for shapes that leave the selection stay until then.
		/// </summary>
		private readonly Dictionary<Beziergon, BeziergonAdornerGroup> adorners = new Dictionary<Beziergon, BeziergonAdornerGroup>();
		/// <summary>
		/// Groups whose SelectedSetChanged this tool is subscribed to; UpdateSignedGroups keeps it
		/// in step with the selection so each group is subscribed at most once.
		/// </summary>
		private readonly HashSet<BeziergonAdornerGroup> signedGroups = new HashSet<BeziergonAdornerGroup>();
		/// <summary>
		/// Model-space distance under which releasing a dragged end point next to the other end
		/// closes the outline.
		/// </summary>
		private const double MaximumDistForClosing = 15;
		/// <summary>
		/// Model-space radius in which a right click picks a point of the clicked shape.
		/// </summary>
		private const double MaximumDistForContextMenu = 15;

		/// <summary>
		/// Model positions of the press and of the last mouse move; PointMoveProgress derives the
		/// total and the incremental drag from them.
		/// </summary>
		private Vector2D startPos;
		private Vector2D endPos;
		/// <summary>
		/// Anchor that snapping is applied to: the top-left of the selected points or of the moved
		/// shapes at press time, and then its current snapped position.
		/// </summary>
		private Vector2D startSnapPoint;
		private Vector2D curSnapPoint;

		private bool readyToAddPoint;
		private bool commonIsClosed;
		private bool selectMany;

		/// <summary>
		/// Index of the point the current drag created or grabbed, -1 when none; PointMoveEnd uses
		/// it to decide on closing.
		/// </summary>
		private int pointMoveIndex = -1;
		private BeziergonToolMode mode;

		/// <summary>
		/// Set while a press is in progress; the two stashed flags keep ReadyToAddPoint and
		/// newShapeMode as they were at the press so MouseCancel can restore them.
		/// </summary>
		private bool isFlagsStashed;
		private bool stashedReadyToAddPoint;
		private bool stashedNewShapePoint;
		/// <summary>
		/// Chooses the mode of newly appended points: AutoNode when true, Break when false.
		/// </summary>
		private bool nextSegmentIsCurve = true;
		/// <summary>
		/// When set, the next press starts a new shape even if exactly one shape is selected;
		/// CreateBeziergon clears it again.
		/// </summary>
		private bool newShapeMode;

		private bool useSnapService = true;
		/// <summary>
		/// Active segment-bending gesture; null outside a CurveMoveStart to CurveMoveEnd span.
		/// </summary>
		private CurveMoveManipulator curveMoveManipulator;

		/// <summary>
		/// nextTool is where Enter, Escape or a press outside any shape sends the view; with null
		/// the tool stays active in those cases.
		/// </summary>
		public BeziergonTool( IContainer container, Tool nextTool = null )
			: base( container )
		{
			NextTool = nextTool;
			mode = BeziergonToolMode.None;
		}

		/// <summary>
		/// When true, a press appends a point to the single selected open shape instead of
		/// selecting what is under the cursor; every selection change and every closing of a shape
		/// resets it.
		/// </summary>
		public bool ReadyToAddPoint
		{
			get => readyToAddPoint;
			private set
			{
				if( readyToAddPoint != value )
				{
					readyToAddPoint = value;
					RaisePropertyChanged( nameof(ReadyToAddPoint) );
				}
			}
		}

		/// <summary>
		/// Updates the shared closed state only when all editable shapes agree: 2 closed and 0 open
		/// gives true, 0 closed and 3 open gives false, while a mix or an empty list keeps the last
		/// value. A notification is raised only when the value flips.
		/// </summary>
		private void InternalCommonIsClosedUpdate()
		{
			int cc = 0;
			int nc = 0;
			foreach( var beziergon in GetBeziergonList() )
			{
				if( beziergon.IsClosed )
					cc++;
				else
					nc++;
			}
			if( (cc == 0 && nc != 0) || (cc != 0 && nc == 0) )
			{
				bool newCommonIsClosed = nc == 0;
				if( commonIsClosed != newCommonIsClosed )
				{
					commonIsClosed = newCommonIsClosed;
					RaisePropertyChanged( nameof(CommonIsClosed) );
				}
			}
		}

		/// <summary>
		/// The getter refreshes from the shapes first; the setter writes the value to every
		/// editable shape and turns point adding off when closing.
		/// </summary>
		public bool CommonIsClosed
		{
			get
			{
				InternalCommonIsClosedUpdate();
				return commonIsClosed;
			}
			set
			{
				if( commonIsClosed != value )
				{
					commonIsClosed = value;
					foreach( var beziergon in GetBeziergonList() )
						beziergon.IsClosed = commonIsClosed;
					if( commonIsClosed )
						ReadyToAddPoint = false;
					RaisePropertyChanged( nameof(CommonIsClosed) );
				}
			}
		}

		public bool NextSegmentIsCurve
		{
			get => nextSegmentIsCurve;
			set
			{
				if( nextSegmentIsCurve != value )
				{
					nextSegmentIsCurve = value;
					RaisePropertyChanged( nameof(NextSegmentIsCurve) );
				}
			}
		}

		public bool SelectMany
		{
			get => selectMany;
			set
			{
				if( selectMany != value )
				{
					selectMany = value;
					RaisePropertyChanged( nameof(SelectMany) );
				}
			}
		}

		public bool UseSnapService
		{
			get => useSnapService;
			set
			{
				if( useSnapService != value )
				{
					useSnapService = value;
					RaisePropertyChanged( nameof(UseSnapService) );
				}
			}
		}

		/// <summary>
		/// Evaluated lazily and again on every call, so it reflects selection changes made in
		/// between, such as the one done by CreateBeziergon.
		/// </summary>
		private IEnumerable<Beziergon> GetBeziergonList() =>
			SelectionService.Selection.OfType<Beziergon>().Where( b => !b.IsLocked );

		private int BeziergonCount => GetBeziergonList().Count();

		/// <summary>
		/// Creates the group on first request and returns the cached one afterwards, so selected
		/// point indices persist while the tool stays on.
		/// </summary>
		private BeziergonAdornerGroup GetAdornerGroup( Beziergon beziergon )
		{
			if( !adorners.ContainsKey( beziergon ) )
				adorners[beziergon] = new BeziergonAdornerGroup( Container, beziergon, this );
			return adorners[beziergon];
		}

		public Tool NextTool { get; private set; }

		public override void MouseDown( MouseData data )
		{
			PointMoveStart( data );
		}

		public override void MouseMove( MouseData data )
		{
			PointMoveProgress( data );
		}

		public override void MouseUp( MouseData data )
		{
			PointMoveEnd();
		}

		/// <summary>
		/// Acts only when no gesture is running. The loop keeps overwriting index, so when several
		/// points lie within 15 units the highest index is passed on, and -1 means the click hit
		/// the outline away from any point.
		/// </summary>
		public override void MouseRightButtonUp( MouseData data )
		{
			if( mode == BeziergonToolMode.None )
			{
				var hit = HitTestAll( data.Position, 6, deep: false );
				var beziergon = GetBeziergonList().FirstOrDefault( hit.Contains );
				if( beziergon != null )
				{
					Vector2D p = ViewModel.ToModel( data.Position );
					int index = -1;
					for( int i = 0; i < beziergon.Points.Count; ++i )
					{
						if( (p - beziergon.Points[i].Position).Length < MaximumDistForContextMenu )
							index = i;
					}
					ShowContextMenu( data, beziergon, index );
				}
			}
		}

		/// <summary>
		/// Acts only while a press is active: restores the flags saved at the press, closes
		/// transforms opened for a shape move, and rolls back the gesture's transaction, which
		/// includes any shape or point the press created.
		/// </summary>
		public override void MouseCancel( MouseData data )
		{
			if( isFlagsStashed )
			{
				FlagsUnStash();
				if( mode == BeziergonToolMode.MoveBeziergon )
				{
					foreach( var beziergon in GetBeziergonList() )
						Container.Resolve<IMoveBehaviour>( beziergon ).EndTransform();
				}
				ChangeTracker.EndOperation();
				ChangeTracker.RollbackTransaction();
				mode = BeziergonToolMode.None;
			}
		}

		private void FlagsStash()
		{
			isFlagsStashed = true;
			stashedReadyToAddPoint = ReadyToAddPoint;
			stashedNewShapePoint = newShapeMode;
		}

		private void FlagsUnStash()
		{
			isFlagsStashed = false;
			ReadyToAddPoint = stashedReadyToAddPoint;
			newShapeMode = stashedNewShapePoint;
		}

		/// <summary>
		/// Nudge size: Shift gives 1, Ctrl gives 20, otherwise 10, and Shift wins when both are
		/// held. Up and Left give negative components, so Ctrl+Left yields (-20, 0).
		/// </summary>
		private static Vector2D GetMoveStep( KeyboardData data )
		{
			int c = 10;
			if( data.ShiftPressed )
				c = 1;
			else if( data.CtrlPressed )
				c = 20;
			double x = 0;
			double y = 0;
			switch( data.Key )
			{
				case Key.Up:
					y = -c;
					break;
				case Key.Down:
					y = c;
					break;
				case Key.Left:
					x = -c;
					break;
				case Key.Right:
					x = c;
					break;
			}
			return new Vector2D( x, y );
		}

		/// <summary>
		/// Enter and Escape both leave the tool; arrow keys nudge the selected points, or the whole
		/// shapes when no point is selected.
		/// </summary>
		public override void KeyDown( KeyboardData data )
		{
			switch( data.Key )
			{
				case Key.Enter:
				case Key.Escape:
					SwitchToNextTool();
					data.Handled = true;
					break;
				case Key.Delete:
					DeleteSelectedPoints();
					data.Handled = true;
					break;
				case Key.Left:
				case Key.Up:
				case Key.Right:
				case Key.Down:
					SelectedMove( GetMoveStep( data ) );
					data.Handled = true;
					break;
			}
		}

		/// <summary>
		/// Drops a selection that holds no Beziergon, then enters add-point mode if the selection
		/// is empty, so the first press starts a new shape. The handler is subscribed before
		/// UpdateSignedGroups so later selection changes keep the subscriptions current.
		/// </summary>
		protected override void SwitchOn()
		{
			base.SwitchOn();
			if( SelectionService.Selection.Count( element => element is Beziergon ) == 0 )
				SelectionService.Clear();
			if( SelectionService.Selection.Count == 0 )
				ActivateAddPointMode();
			CreateAdorners();
			SelectionService.SelectionChanged += SelectionService_SelectionChanged;
			UpdateSignedGroups();
			InternalCommonIsClosedUpdate();
		}

		/// <summary>
		/// Unsubscribes from selection changes before clearing the cache so the handler cannot
		/// rebuild groups during teardown.
		/// </summary>
		protected override void SwitchOff()
		{
			SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
			HideAdorners();
			adorners.Clear();
			ClearSignedGroups();
			base.SwitchOff();
		}

		private void SwitchToNextTool()
		{
			if( NextTool != null )
				Container.Resolve<ViewService>().Tool = NextTool;
		}

		/// <summary>
		/// Any selection change cancels add-point mode and rebuilds the adorners and group
		/// subscriptions for the new set of shapes.
		/// </summary>
		private void SelectionService_SelectionChanged( object sender, EventArgs e )
		{
			CreateAdorners();
			ReadyToAddPoint = false;
			UpdateSignedGroups();
			InternalCommonIsClosedUpdate();
		}

		private void ClearSignedGroups()
		{
			foreach( var group in signedGroups )
				group.SelectedSetChanged -= BeziergonAdornerGroupOnSelectedSetChanged;
			signedGroups.Clear();
		}

		/// <summary>
		/// Works on the full selection, so locked Beziergons are subscribed too. ToList snapshots
		/// the stale groups first because a HashSet cannot be changed while it is being enumerated.
		/// </summary>
		private void UpdateSignedGroups()
		{
			// Обновим сигнанность
			foreach( var group in signedGroups.Where( adornerGroup => !SelectionService.Selection.Contains( adornerGroup.Element ) ).ToList() )
			{
				signedGroups.Remove( group );
				group.SelectedSetChanged -= BeziergonAdornerGroupOnSelectedSetChanged;
			}
			// Попробуем подписаться на новые
			foreach( var element in SelectionService.Selection )
			{
				if( element is Beziergon )
				{
					var group = GetAdornerGroup( element as Beziergon );
					if( !signedGroups.Contains( group ) )
					{
						signedGroups.Add( group );
						group.SelectedSetChanged += BeziergonAdornerGroupOnSelectedSetChanged;
					}
				}
			}
		}

		private void BeziergonAdornerGroupOnSelectedSetChanged( object sender, EventArgs eventArgs )
		{
			OnSelectedSetChanged();
		}

		public event EventHandler SelectedSetChanged;

		public void OnSelectedSetChanged()
		{
			SelectedSetChanged?.Invoke( this, EventArgs.Empty );
		}

		/// <summary>
		/// Shows adorner groups only for editable shapes; a selection that is empty or not
		/// assignable to IDrawingElement clears the view's adorners.
		/// </summary>
		private void CreateAdorners()
		{
			if( !SelectionService.IsEmpty && SelectionService.IsAssignable( typeof(IDrawingElement) ) )
				ShowSelectionAdorners();
			else
				HideAdorners();
		}

		private void ShowSelectionAdorners()
		{
			// Первым делом покажем адорнер текущего элемента
			ShowAdorners( GetBeziergonList().Select( GetAdornerGroup ).Cast<Adorner>().ToList() );
		}

		private void HideAdorners()
		{
			ViewModel.AdornerGroup.Adorners.Clear();
		}

		private void ShowAdorners( IEnumerable<Adorner> shownAdorners )
		{
			ViewModel.AdornerGroup.Adorners.Clear();
			// Покажем указанные адорнеры
			foreach( var adorner in shownAdorners )
				ViewModel.AdornerGroup.Adorners.Add( adorner );
		}

		/// <summary>
		/// Snaps the position when snapping is on. With index -1 it appends a point and resets the
		/// previous point's handles; with a segment index it splits that segment. In both cases the
		/// new point joins the point selection without replacing it.
		/// </summary>
		internal void AddPoint( Beziergon beziergon, Vector2D position, int index = -1 )
		{
			if( UseSnapService )
				position = Container.Resolve<ISnapService>().SnapPoint( position );
			int c = beziergon.Points.Count;
			if( index == -1 )
			{
				// Default handles for the first point of a shape: 40 units horizontally to each
				// side.
				Vector2D dp = new Vector2D( 40, 0 );
				if( c > 0 )
				{
					var lastpoint = beziergon.Points[c - 1];
					// The handle is a third of the step from the last point: last (0,0) and new
					// (30,0) give dp (10,0). With exactly one point, that point is rewritten with
					// handles (-10,0) and (10,0).
					dp = -((lastpoint.Position - position) / 3);
					if( c == 1 )
						beziergon.Points[0] = new BeziergonPoint { Position = lastpoint.Position, PreviousControlPointDisplacement = -dp, NextControlPointDisplacement = dp, Mode = NextSegmentIsCurve ? BeziergonPointMode.AutoNode : BeziergonPointMode.Break };
				}
				if( c > 1 )
				{
					// With two or more points, the previous point gets handles along the chord
					// from the point before it to the new position, a third of its length. The new
					// point's handle comes from mirroring that handle's tip with
					// GeometryUtilities.Mirror.
					var dpl = -((beziergon.Points[c - 2].Position - position) / 3);
					var pp = beziergon.Points[c - 1].Position;
					beziergon.Points[c - 1] = new BeziergonPoint { Position = pp, PreviousControlPointDisplacement = -dpl, NextControlPointDisplacement = dpl, Mode = NextSegmentIsCurve ? BeziergonPointMode.AutoNode : BeziergonPointMode.Break };
					dp = -(GeometryUtilities.Mirror( pp, position, pp + dpl ) - position);
				}

				var bn = new BeziergonPoint { Position = position, PreviousControlPointDisplacement = -dp, NextControlPointDisplacement = dp, Mode = NextSegmentIsCurve ? BeziergonPointMode.AutoNode : BeziergonPointMode.Break };
				beziergon.Points.Add( bn );
				GetAdornerGroup( beziergon ).SelectPoint( beziergon.Points.IndexOf( bn ), replaceSelection: false );
			}
			else
			{
				// Only a segment that ends at a later point is split; index c - 1 or higher leaves
				// the shape unchanged.
				if( index < c - 1 )
				{
					var S = beziergon.Points[index];
					var B = beziergon.Points[index + 1];
					Vector2D Po = S.Position;
					Vector2D P1 = S.GetNextControlPoint();
					Vector2D P2 = B.GetPreviousControlPoint();
					Vector2D P3 = B.Position;
					// Splits the cubic at the parameter t nearest the click. The new point's
					// handles end at the two quadratic intermediate points, the left point's
					// outgoing handle is scaled by t and the right point's incoming handle by 1 -
					// t, so at t = 0.5 both old handles are halved. The new point sits at the
					// click position itself.
					double t = GeometryUtilities.GetCubicBezierParameter( Po, P1, P2, P3, position );
					var xp = new BeziergonPoint { Position = position, PreviousControlPointDisplacement = Po * (1 - t) * (1 - t) + P1 * 2 * t * (1 - t) + P2 * t * t - position, NextControlPointDisplacement = P1 * (1 - t) * (1 - t) + P2 * 2 * t * (1 - t) + P3 * t * t - position };
					beziergon.Points[index].NextControlPointDisplacement = Po * (1 - t) + P1 * t - Po;
					beziergon.Points[index + 1].PreviousControlPointDisplacement = P2 * (1 - t) + P3 * t - P3;
					beziergon.Points.Insert( index + 1, xp );
					GetAdornerGroup( beziergon ).SelectPoint( index + 1, replaceSelection: false );
				}
			}
		}

		/// <summary>
		/// Appends a new shape to the root element and makes it the only selection. ReadyToAddPoint
		/// is set after Select so a reset by the selection-change handler does not undo it.
		/// </summary>
		private void CreateBeziergon()
		{
			var beziergon = new Beziergon { Name = LocalizationService.Current.GetString( "Design", "Shape", "Shape" ), StyleName = "Normal" };
			var defValuesService = Container.ResolveOptional<IDefaultValuesService>();
			if( defValuesService != null )
				defValuesService.SetDefaultValuesTo( beziergon );
			ViewModel.GetRootElement().Elements.Add( beziergon );
			SelectionService.Select( beziergon, SelectionMode.ReplaceSelection );
			ReadyToAddPoint = true;
			newShapeMode = false;
		}

		private void DeleteBeziergon( Beziergon beziergon )
		{
			beziergon.Parent.Elements.Remove( beziergon );
			SelectionService.Select( beziergon, SelectionMode.Remove );
		}

		/// <summary>
		/// A shape with one point or none is removed whole; an out-of-range index is ignored.
		/// </summary>
		private void DeletePoint( Beziergon beziergon, int index )
		{
			if( beziergon.Points.Count <= 1 )
				DeleteBeziergon( beziergon );
			else
			{
				if( (index >= 0) && (index < beziergon.Points.Count) )
					beziergon.Points.RemoveAt( index );
			}
		}

		/// <summary>
		/// Counts the raw selected indices of editable shapes without checking them against the
		/// point counts.
		/// </summary>
		public int SelectedPointsCount()
		{
			return GetBeziergonList().Sum( beziergon => GetAdornerGroup( beziergon ).SelectedSet.Count );
		}

		/// <summary>
		/// All deletions share one transaction. If no selected point was removed, the editable
		/// shapes themselves are deleted and the selection is cleared. The transaction is committed
		/// only when something was removed and is rolled back otherwise.
		/// </summary>
		public void DeleteSelectedPoints()
		{
			ChangeTracker.BeginTransaction();
			bool somethingDeleted = false;
			foreach( var beziergon in GetBeziergonList() )
			{
				var selectedSet = GetAdornerGroup( beziergon ).SelectedSet.ToList();
				// Indices are removed from highest to lowest so each removal leaves the remaining
				// lower indices valid: a selection of {1, 3} removes 3 and then 1.
				selectedSet.Sort();
				for( int i = selectedSet.Count - 1; i >= 0; --i )
				{
					if( selectedSet[i] < beziergon.Points.Count )
					{
						beziergon.Points.RemoveAt( selectedSet[i] );
						somethingDeleted = true;
					}
				}
				GetAdornerGroup( beziergon ).SelectClear();
			}
			if( !somethingDeleted )
			{
				foreach( var beziergon in GetBeziergonList() )
				{
					beziergon.Parent.Elements.Remove( beziergon );
					somethingDeleted = true;
				}
				SelectionService.Clear();
			}
			if( somethingDeleted )
				ChangeTracker.CommitTransaction();
			else
				ChangeTracker.RollbackTransaction();
		}

		internal void ClearSelectedPoints()
		{
			foreach( var beziergon in GetBeziergonList() )
				GetAdornerGroup( beziergon ).SelectClear();
		}

		/// <summary>
		/// Moves the selected points by delta. When no point in any editable shape is selected,
		/// each shape is moved whole through its IMoveBehaviour, in its own
		/// StartTransform/EndTransform pair.
		/// </summary>
		private void SelectedMove( Vector2D delta )
		{
			ChangeTracker.BeginTransaction();
			if( delta.Length < 1e-9 )
				return;
			int c = 0;
			foreach( var beziergon in GetBeziergonList() )
			{
				foreach( int index in GetAdornerGroup( beziergon ).SelectedSet )
				{
					c++;
					var bp = beziergon.Points[index];
					bp.Position += delta;
				}
			}
			if( c == 0 )
			{
				foreach( var beziergon in GetBeziergonList() )
				{
					var trsf = Container.Resolve<IMoveBehaviour>( beziergon );
					trsf.StartTransform();
					trsf.Move( delta );
					trsf.EndTransform();
				}
			}
			ChangeTracker.CommitTransaction();
		}

		/// <summary>
		/// Breaks only the first editable shape, in selection order, that has selected points, at
		/// the first index its selected set yields.
		/// </summary>
		public void BreakAtSingleSelectedPoint()
		{
			foreach( var beziergon in GetBeziergonList() )
			{
				var group = GetAdornerGroup( beziergon );
				if( group.SelectedSet.Count > 0 )
				{
					BreakAtPoint( beziergon, group.SelectedSet.First() );
					return;
				}
			}
		}

		/// <summary>
		/// A closed shape with several points is opened and rotated so the break point comes first,
		/// then a copy of it moved toward the new last point is appended. For P0..P3 broken at 1
		/// the order becomes P1, P2, P3, P0, plus a shifted copy of P1. An open shape is split only
		/// at an interior point; breaking at either end changes nothing but still commits.
		/// </summary>
		private void BreakAtPoint( Beziergon beziergon, int index )
		{
			ChangeTracker.BeginTransaction();
			if( beziergon.IsClosed && (beziergon.Points.Count > 1) )
			{
				beziergon.IsClosed = false;
				var copy = beziergon.Points.ToList();
				for( int i = index; i < beziergon.Points.Count; ++i )
					beziergon.Points[i - index] = copy[i].Clone();
				for( int i = 0; i < index; ++i )
					beziergon.Points[beziergon.Points.Count - index + i] = copy[i].Clone();
				beziergon.Points.Add( copy[index].IncreasePosition( (beziergon.Points.Last().Position - copy[index].Position).GetReScaleVector( 10 ) ) );
			}
			else
			{
				if( index > 0 && index < (beziergon.Points.Count - 1) )
				{
					// The first half takes the points before the break plus the break point
					// shifted toward its predecessor. The second half takes the break point
					// shifted toward its successor plus the rest, so the two new ends sit apart.
					Beziergon beziergon1 = new Beziergon
					{
						StyleName = beziergon.StyleName,
						// Скопируем свойства
						Stroke = beziergon.Stroke,
						StrokePattern = beziergon.StrokePattern,
						StrokeWidth = beziergon.StrokeWidth,
						Fill = beziergon.Fill,
						IsLayoutObstacle = beziergon.IsLayoutObstacle,
						IsSketch = beziergon.IsSketch,
						Opacity = beziergon.Opacity,
						Name = beziergon.Name + "1"
					};
					for( int i = 0; i < index; ++i )
						beziergon1.Points.Add( beziergon.Points[i].Clone() );
					beziergon1.Points.Add( beziergon.Points[index].IncreasePosition( (beziergon.Points[index - 1].Position - beziergon.Points[index].Position).GetReScaleVector( 5 ) ) );
					Beziergon beziergon2 = new Beziergon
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
					beziergon2.Points.Add( beziergon.Points[index].IncreasePosition( (beziergon.Points[index + 1].Position - beziergon.Points[index].Position).GetReScaleVector( 5 ) ) );
					for( int i = index + 1; i < beziergon.Points.Count; ++i )
						beziergon2.Points.Add( beziergon.Points[i].Clone() );
					// Both halves go to the root element, the original is removed from its parent,
					// and the selection swaps the original for the two halves.
					ViewModel.GetRootElement().Elements.Add( beziergon1 );
					ViewModel.GetRootElement().Elements.Add( beziergon2 );
					beziergon.Parent.Elements.Remove( beziergon );
					SelectionService.Select( beziergon, SelectionMode.Remove );
					SelectionService.Select( beziergon1, SelectionMode.Join );
					SelectionService.Select( beziergon2, SelectionMode.Join );
				}
			}
			InternalCommonIsClosedUpdate();
			ChangeTracker.CommitTransaction();
		}

		private void ShowContextMenu( MouseData data, Beziergon beziergon, int index = -1 )
		{
		}

		/// <summary>
		/// Selected indices outside the point list are skipped.
		/// </summary>
		public void SetSelectedPointMode( BeziergonPointMode selectionMode )
		{
			foreach( var beziergon in GetBeziergonList() )
			{
				foreach( var index in GetAdornerGroup( beziergon ).SelectedSet )
				{
					if( (index >= 0) && (index < beziergon.Points.Count) )
						beziergon.Points[index].ChangeMode( selectionMode );
				}
			}
		}

		/// <summary>
		/// With no mode given, counts every valid selected point; otherwise it counts only those
		/// already in that mode.
		/// </summary>
		public int GetSelectedPointCount( BeziergonPointMode? selectionMode = null )
		{
			int result = 0;
			foreach( var beziergon in GetBeziergonList() )
			{
				foreach( int index in GetAdornerGroup( beziergon ).SelectedSet )
				{
					if( (index >= 0) && (index < beziergon.Points.Count) )
						if( (beziergon.Points[index].Mode == selectionMode) || !selectionMode.HasValue )
							result++;
				}
			}
			return result;
		}

		public void ActivateAddPointMode()
		{
			ReadyToAddPoint = true;
		}

		/// <summary>
		/// With index -1 and add-point mode off, this first acts as selection: empty space or a
		/// non-Beziergon hands over to NextTool before any transaction is opened. Otherwise it
		/// saves the flags, opens a transaction, decides whether to move a shape, start one, or add
		/// or grab a point, records the snap anchor, and opens an operation that PointMoveEnd or
		/// MouseCancel closes.
		/// </summary>
		internal void PointMoveStart( MouseData data, int index = -1 )
		{
			var hit = HitTestAll( data.Position, 6, deep: false );
			if( !ReadyToAddPoint && (index == -1) )
			{
				if( hit.Count == 0 )
				{
					SwitchToNextTool();
					return;
				}
				var element = hit.First();
				SelectionService.Select( element, SelectionMode.ReplaceSelection );
				if( !(element is Beziergon) )
				{
					SwitchToNextTool();
					return;
				}
			}

			FlagsStash();

			ChangeTracker.BeginTransaction();
			var p = ViewModel.ToModel( data.Position );
			startPos = p;
			pointMoveIndex = index;
			if( index == -1 ) // нет индекса, значит надо добавить вершину в конец
			{
				bool needCreatePoint = true;
				// A new shape may be started when zero or several shapes are selected, or in
				// new-shape mode; with exactly one selected shape the press adds to that shape
				// instead.
				bool okToCreateBeziergon = BeziergonCount != 1 || newShapeMode;
				// ЧТО ДЕЛАТЬ?
				// 1) если только ОДИН КОНТУР и он ЗАМКНУТ
				if( BeziergonCount == 1 && GetBeziergonList().First().IsClosed && !newShapeMode )
				{
					needCreatePoint = false;
					var beziergon = GetBeziergonList().First();
					// и он ВЫДЕЛЕН
					if( hit.Contains( beziergon ) )
					{
						// Двигаем его
						mode = BeziergonToolMode.MoveBeziergon;
						Container.Resolve<IMoveBehaviour>( beziergon ).StartTransform();
					}
					else
					{
						// создаём новый контур
						// создаём первую и сразу последнюю вершину
						needCreatePoint = true;
						okToCreateBeziergon = true;
					}
				}
				// 2) если не новый контур и добавление точки не включено
				if( !okToCreateBeziergon && !ReadyToAddPoint )
					needCreatePoint = false;
				// After CreateBeziergon the new shape is the only selection, so First() picks it;
				// otherwise it is the single selected shape. The appended point becomes the
				// dragged one. If nothing is created, mode is left unchanged.
				if( needCreatePoint )
				{
					if( okToCreateBeziergon )
						CreateBeziergon();

					var beziergon = GetBeziergonList().First();
					AddPoint( beziergon, p, -1 );
					pointMoveIndex = beziergon.Points.Count - 1;
					mode = BeziergonToolMode.MovePoints;
				}
			}
			else // индекс задан, надо передвинуть вершину
			{
				mode = BeziergonToolMode.MovePoints;
			}
			endPos = p;
			switch( mode )
			{
				case BeziergonToolMode.MovePoints:
					var selectedPoints = new List<BeziergonPoint>();
					foreach( var beziergon in GetBeziergonList() )
					{
						foreach( int pointIndex in GetAdornerGroup( beziergon ).SelectedSet )
						{
							if( pointIndex < beziergon.Points.Count )
								selectedPoints.Add( beziergon.Points[pointIndex] );
						}
					}
					// For point drags the snap anchor is the top-left corner of the selected
					// points' bounds: points at (5,8) and (2,12) give (2,8).
					startSnapPoint = selectedPoints.Count > 0 ? new Vector2D( selectedPoints.Min( point => point.Position.X ), selectedPoints.Min( point => point.Position.Y ) ) : Vector2D.Empty;
					break;
				case BeziergonToolMode.MoveBeziergon:
					var bbox = Rectangle2D.UnionAll( GetBeziergonList().Select( b => Container.Resolve<ITransformer>( b ).GetLogicalBounds().GetBoundingBox() ) );
					startSnapPoint = bbox.TopLeft;
					break;
			}
			curSnapPoint = startSnapPoint;
			ChangeTracker.BeginOperation();
		}

		private void SwitchToNewShapeMode()
		{
			newShapeMode = true;
		}

		/// <summary>
		/// dp is the total drag since the press and ds the step since the last move. With snapping,
		/// the anchor moved by dp is snapped, and ds becomes the step between successive snapped
		/// anchors, so the anchor, not the cursor, lands on snap positions.
		/// </summary>
		internal void PointMoveProgress( MouseData data )
		{
			Vector2D p = ViewModel.ToModel( data.Position );

			Vector2D dp = p - startPos;
			Vector2D ds = p - endPos;
			if( UseSnapService )
			{
				Vector2D startPoint = Container.Resolve<ISnapService>().SnapPoint( startSnapPoint + dp );
				ds = startPoint - curSnapPoint;
				curSnapPoint = startPoint;
			}
			switch( mode )
			{
				case BeziergonToolMode.MovePoints:
					foreach( var beziergon in GetBeziergonList() )
					{
						foreach( int pointIndex in GetAdornerGroup( beziergon ).SelectedSet )
						{
							if( pointIndex < beziergon.Points.Count )
							{
								var pt = beziergon.Points[pointIndex];
								pt.Position += ds;
							}
						}
					}
					break;
				case BeziergonToolMode.MoveBeziergon:
					foreach( var beziergon in GetBeziergonList() )
						Container.Resolve<ITransformer>( beziergon ).Move( ds );
					break;
			}
			endPos = p;
		}

		/// <summary>
		/// Closes the operation and decides whether a dragged end point closes the outline before
		/// committing.
		/// </summary>
		internal void PointMoveEnd()
		{
			if( mode != BeziergonToolMode.None )
			{
				ChangeTracker.EndOperation();
				// Closing is considered only when one point of a single shape with at least three
				// points was dragged.
				if( mode == BeziergonToolMode.MovePoints && GetBeziergonList().Count( b => GetAdornerGroup( b ).SelectedSet.Count > 0 ) == 1 )
				{
					var beziergon = GetBeziergonList().First( b => GetAdornerGroup( b ).SelectedSet.Count > 0 );
					if( GetAdornerGroup( beziergon ).SelectedSet.Count == 1 && beziergon.Points.Count >= 3 )
					{
						Vector2D pStart = beziergon.Points.First().Position;
						Vector2D pEnd = beziergon.Points.Last().Position;
						// Closing tests the last mouse position, not the snapped point. Dragging
						// the last of (0,0), (100,0), (100,100), (3,4) to within 15 of (0,0)
						// closes the outline, and because the first and last points are 5 apart,
						// the last one is dropped as a duplicate, leaving three points.
						bool closing = (pointMoveIndex == beziergon.Points.Count - 1)
									   && ((endPos - pStart).Length < MaximumDistForClosing);
						// Dragging the first point near the last point, or releasing it within 15
						// of where the press started, also closes the outline.
						bool unClosing = (pointMoveIndex == 0)
										 && (((endPos - pEnd).Length < MaximumDistForClosing) || ((endPos - startPos).Length < MaximumDistForClosing));
						if( closing || unClosing )
						{
							beziergon.IsClosed = true;
							ReadyToAddPoint = false;
							if( (pStart - pEnd).Length < MaximumDistForClosing )
								beziergon.Points.RemoveAt( beziergon.Points.Count - 1 );
						}
					}
				}
				if( mode == BeziergonToolMode.MoveBeziergon )
				{
					foreach( var beziergon in GetBeziergonList() )
						Container.Resolve<IMoveBehaviour>( beziergon ).EndTransform();
				}
				InternalCommonIsClosedUpdate();
				if( (mode == BeziergonToolMode.MovePoints) || (mode == BeziergonToolMode.MoveBeziergon) )
					ChangeTracker.CommitTransaction();
				else
					ChangeTracker.RollbackTransaction();
				mode = BeziergonToolMode.None;
			}
			else if( isFlagsStashed )
			{
				ChangeTracker.EndOperation();
				ChangeTracker.RollbackTransaction();
			}
			// Clears the press marker so a later MouseCancel does nothing.
			isFlagsStashed = false;
		}

		/// <summary>
		/// A manipulator left from an earlier press is discarded and its transaction rolled back
		/// first. The transaction opens only when Start yields a usable parameter, so an invalid
		/// start leaves none open.
		/// </summary>
		internal void CurveMoveStart( MouseData data, Beziergon beziergon, int index )
		{
			if( curveMoveManipulator != null )
			{
				curveMoveManipulator = null;
				ChangeTracker.EndOperation();
				ChangeTracker.RollbackTransaction();
			}
			curveMoveManipulator = new CurveMoveManipulator( beziergon, index );
			curveMoveManipulator.Start( ViewModel.ToModel( data.Position ) );
			if( curveMoveManipulator.IsValid )
			{
				ChangeTracker.BeginTransaction();
				ChangeTracker.BeginOperation();
			}
			else
				curveMoveManipulator = null;
		}

		internal void CurveMoveProgress( MouseData data )
		{
			curveMoveManipulator?.Progress( ViewModel.ToModel( data.Position ) );
		}

		/// <summary>
		/// A release within 10 units of the press counts as a click and inserts a point on the
		/// segment at the release position, inside the same transaction as the bend.
		/// </summary>
		internal void CurveMoveEnd( MouseData data )
		{
			if( curveMoveManipulator != null )
			{
				var position = ViewModel.ToModel( data.Position );
				if( curveMoveManipulator.NeedCreatePoint( position ) )
					AddPoint( curveMoveManipulator.Beziergon, position, curveMoveManipulator.Index );
				curveMoveManipulator = null;
				ChangeTracker.EndOperation();
				ChangeTracker.CommitTransaction();
			}
		}

		/// <summary>
		/// Bends one segment so that the curve point under the press follows the mouse, by moving
		/// both inner control points.
		/// </summary>
		internal class CurveMoveManipulator
		{
			/// <summary>
			/// t0 is the curve parameter under the press; g and h are the cubic Bernstein weights
			/// of the two inner control points at t0.
			/// </summary>
			private double t0, g, h;
			private Vector2D mouseStartPoint;
			/// <summary>
			/// Control points of the segment as they were at the press; a to d are working copies
			/// restored from them on each move.
			/// </summary>
			private Vector2D ma, mb, mc, md;
			private Vector2D a, b, c, d;
			private const double MaximumDistForAddPoint = 10;

			public CurveMoveManipulator( Beziergon beziergon, int index )
			{
				Beziergon = beziergon;
				Index = index;
			}

			public Beziergon Beziergon { get; set; }
			public int Index { get; set; }

			/// <summary>
			/// The end point wraps to index 0, so the closing segment of a closed shape can be
			/// bent.
			/// </summary>
			private void RecalcAbcd()
			{
				BeziergonPoint P1 = Beziergon.Points[Index];
				BeziergonPoint P2 = Beziergon.Points[(Index + 1) % Beziergon.Points.Count];
				// Кешируем всякие точки
				a = P1.Position;
				b = P1.GetNextControlPoint();
				c = P2.GetPreviousControlPoint();
				d = P2.Position;
			}

			private void SaveMouseAbcd()
			{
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

			public void Start( Vector2D position )
			{
				RecalcAbcd();
				SaveMouseAbcd();
				mouseStartPoint = position;
				// Clamping t0 to 0.05..0.95 keeps g and h away from zero, where the divisions in
				// Progress would blow up; at t0 = 0.5, g = h = 0.375.
				t0 = GeometryUtilities.GetCubicBezierParameter( a, b, c, d, mouseStartPoint );
				t0 = MathUtilities.Clamp( t0, 0.05, 0.95 );
				g = 3 * t0 * (1 - t0) * (1 - t0);
				h = 3 * t0 * t0 * (1 - t0);
			}

			/// <summary>
			/// Offsets are computed from the press state each time, so moves do not accumulate.
			/// Moving b by delta / (g + h*h/g) and c by delta / (h + g*g/h) shifts the curve point
			/// at t0 by exactly delta, because g*g/(g*g+h*h) + h*h/(g*g+h*h) = 1; at t0 = 0.5 both
			/// control points move 4/3 of delta.
			/// </summary>
			public void Progress( Vector2D position )
			{
				LoadMouseAbcd();
				Vector2D delta = position - mouseStartPoint;
				double h = this.h;
				double g = this.g;
				Vector2D b = this.b + delta / (g + (h / g) * h);
				Vector2D c = this.c + delta / (h + (g / h) * g);
				var P1 = Beziergon.Points[Index];
				var P2 = Beziergon.Points[(Index + 1) % Beziergon.Points.Count];
				// Break-mode ends are switched to Assimetric before their handle is changed; other
				// modes are kept.
				if( P1.Mode == BeziergonPointMode.Break )
					P1.Mode = BeziergonPointMode.Assimetric;
				P1.ChangeDisplacement( BeziergonControlPointKind.Next, b - a );
				if( P2.Mode == BeziergonPointMode.Break )
					P2.Mode = BeziergonPointMode.Assimetric;
				P2.ChangeDisplacement( BeziergonControlPointKind.Previous, c - d );
			}

			public bool NeedCreatePoint( Vector2D position )
			{
				return (position - mouseStartPoint).Length < MaximumDistForAddPoint;
			}

			/// <summary>
			/// False when the two weights sum to about zero; CurveMoveStart then drops the
			/// manipulator.
			/// </summary>
			public bool IsValid => Math.Abs( g + h ) > 1e-9;
		}
	}
}
