/*
 * Edits path shapes at the level of their control points. It keeps the set of selected points and
 * the flags used while a new shape is being created. It adds, inserts, smooths, moves, deletes and
 * splits points, turns ink strokes into points, and merges several selected path shapes into one.
 * Most editing methods wrap their changes in a ChangeTracker BeginTransaction/CommitTransaction
 * pair. Point selection depends on SelectionService: ValidateSelectedPoints drops points whose
 * shape is no longer selected. Each change to SelectedPoints raises IsSinglePointSelected and
 * HasSelectedPoints and calls UpdateCommands, so that methods such as DeletePointsIsEnabled and
 * BreakAtPointIsEnabled, which read those properties, are evaluated again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;
using System.ComponentModel;
using System.Collections;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Provides service for handling path shape actions.
    /// </summary>
    public class PathShapeService : ViewModel
    {
        /// <summary>
        /// SelectionService and ChangeTracker are resolved once here and shared by every method.
        /// The factory is only stored; CreateShape calls it later, and BreakAtPointCore uses that
        /// call to get the shape that receives the split-off points.
        /// </summary>
        public PathShapeService(IContainer container, Func<IPathShape> factory) : base(container)
        {
            this.factory = factory;
            SelectionService = container.Resolve<SelectionService>();
            ChangeTracker = container.Resolve<ChangeTracker>();
        }

        /// <summary>
        /// Selection service.
        /// </summary>
        public SelectionService SelectionService { get; private set; }

        /// <summary>
        /// Change tracker.
        /// </summary>
        public ChangeTracker ChangeTracker { get; private set; }

        /// <summary>
        /// Invoked on every CreateShape call. BreakAtPointCore inserts each returned shape into a
        /// parent's elements, so each call is expected to give a separate instance.
        /// </summary>
        private Func<IPathShape> factory;

        /// <summary>
        /// Creates new shape.
        /// </summary>
        /// <returns>New shape instance.</returns>
        public IPathShape CreateShape()
        {
            return factory();
        }

        /// <summary>
        /// Gets or sets new shape which is created.
        /// </summary>
        public IPathShape NewShape { get; set; }

        private bool createNewShapeMode;

        /// <summary>
        /// Gets or sets value indicating whather new shape is being created.
        /// </summary>
        public bool CreateNewShapeMode
        {
            get
            {
                return createNewShapeMode;
            }
            set
            {
                // Notifies only on an actual change, so setting the same value twice raises
                // nothing.
                if (createNewShapeMode != value)
                {
                    createNewShapeMode = value;
                    RaisePropertyChanged("CreateNewShapeMode");
                }
            }
        }

        /// <summary>
        /// Starts as true, so points added or closed before this flag is toggled get
        /// PathPointMode.Symmetric in AddPoint and CloseCurve.
        /// </summary>
        private bool nextSegmentIsCurve = true;

        /// <summary>
        /// Gets or sets value indicating whether mode of newly added point is "curve".
        /// </summary>
        /// <remarks>"Curve" mode means that curve will be built using previous and next control points.
        /// "Line" mode means that the segment will be a straight line.</remarks>
        public bool NextSegmentIsCurve
        {
            get
            {
                return nextSegmentIsCurve;
            }
            set
            {
                if (nextSegmentIsCurve != value)
                {
                    nextSegmentIsCurve = value;
                    RaisePropertyChanged("NextSegmentIsCurve");
                }
            }
        }

        /// <summary>
        /// Gets set of selected shape points.
        /// </summary>
        public HashSet<IPathShapePoint> SelectedPoints { get; } = new HashSet<IPathShapePoint>();

        private bool selectMany;

        /// <summary>
        /// Gets or sets value indicating whether selection will add new control points into collection of already
        /// selected points.
        /// </summary>
        public bool SelectMany
        {
            get
            {
                return selectMany;
            }
            set
            {
                if (selectMany != value)
                {
                    selectMany = value;
                    RaisePropertyChanged("SelectMany");
                }
            }
        }

        /// <summary>
        /// Removes control points assigned to deleted shape.
        /// </summary>
        internal void ValidateSelectedPoints()
        {
            // Points to drop are collected first and removed after the loop, because removing from
            // a HashSet while enumerating it makes the enumerator throw. A point is dropped when
            // it has no figure, when its figure has no shape, or when that shape is not in
            // SelectionService.Selection.
            List<IPathShapePoint> removedPoints = new List<IPathShapePoint>();

            foreach (var point in SelectedPoints)
            {
                if (point.Figure == null)
                {
                    removedPoints.Add(point);
                }
                else if (point.Figure.Shape == null)
                {
                    removedPoints.Add(point);
                }
                else
                {
                    if (!SelectionService.Selection.Contains(point.Figure.Shape))
                    {
                        removedPoints.Add(point);
                    }
                }
            }

            foreach(var p in removedPoints)
            {
                SelectedPoints.Remove(p);
            }

            // Notifications and command updates happen only when something was removed, so a call
            // that finds every point valid raises no events.
            if (removedPoints.Count > 0)
            {
                RaisePropertyChanged("IsSinglePointSelected");
                RaisePropertyChanged("HasSelectedPoints");
                UpdateCommands();
            }
        }

        /// <summary>
        /// Selects one control pont.
        /// </summary>
        /// <param name="point">Control point to be selected.</param>
        /// <param name="selectMany">Indicates whether selection will add value to the already selected control points.</param>
        public void SelectPoint(IPathShapePoint point, bool selectMany)
        {
            // Without selectMany the selection becomes exactly this point. With selectMany the
            // point is toggled: for example, with {A, B} selected, SelectPoint(B, true) leaves
            // {A}.
            if (!selectMany)
            {
                SelectedPoints.Clear();
                SelectedPoints.Add(point);
            }
            else
            {
                if (SelectedPoints.Contains(point))
                {
                    SelectedPoints.Remove(point);
                }
                else
                {
                    SelectedPoints.Add(point);
                }
            }
            RaisePropertyChanged("IsSinglePointSelected");
            RaisePropertyChanged("HasSelectedPoints");
            UpdateCommands();
        }

        /// <summary>
        /// Selects persistent number of points.
        /// </summary>
        /// <param name="points">Points to be selected.</param>
        /// <param name="selectMany">Indicates whether selection will add values to the already selected control points.</param>
        public void SelectPoints(IEnumerable<IPathShapePoint> points, bool selectMany)
        {
            // The selection is cleared once, before the loop, so an empty points sequence with
            // selectMany false leaves nothing selected. In selectMany mode each occurrence
            // toggles, so a point listed twice ends in its original state.
            if (!selectMany)
            {
                SelectedPoints.Clear();
            }
            foreach (IPathShapePoint point in points)
            {
                if (!selectMany)
                {
                    SelectedPoints.Add(point);
                }
                else
                {
                    if (SelectedPoints.Contains(point))
                    {
                        SelectedPoints.Remove(point);
                    }
                    else
                    {
                        SelectedPoints.Add(point);
                    }
                }
            }
            RaisePropertyChanged("IsSinglePointSelected");
            RaisePropertyChanged("HasSelectedPoints");
            UpdateCommands();
        }

        /// <summary>
        /// Clears selection of all control points.
        /// </summary>
        private void ClearSelectedPoints()
        {
            // DeleteCollectionPoints uses this after a deletion, because the removed points would
            // otherwise remain selected.
            SelectedPoints.Clear();
            RaisePropertyChanged("IsSinglePointSelected");
            RaisePropertyChanged("HasSelectedPoints");
            UpdateCommands();
        }

        /// <summary>
        /// Overwrites both handles of every point in the figure, including handles set by hand.
        /// Each handle is a symmetric tangent: (next − prev) / k for interior points, and a
        /// one-sided difference at the ends of an open shape. Closedness is read from the shape, so
        /// when it is closed, the first and last points use each other as neighbours. Example: prev
        /// (0,0), next (8,0) and k = 4 give v = (2,0), so PreviousControlOffset = (−2,0) and
        /// NextControlOffset = (2,0). A figure with zero or one point is left untouched.
        /// </summary>
        public void SmoothCurve(IPathShapeFigure figure, double k = 4.0)
        {
            var isClosed = figure.Shape.IsClosed;
            var points = figure.Points;
            var n = points.Count;
            if (points.Count > 1)
            {
                for (var i = 0; i < points.Count; ++i)
                {
                    var point = points[i];
                    IPathShapePoint prev = null;
                    IPathShapePoint next = null;
                    if (i > 0)
                    {
                        prev = points[i - 1];
                    }
                    else if (isClosed)
                    {
                        prev = points[n - 1];
                    }
                    if (i < n - 1)
                    {
                        next = points[i + 1];
                    }
                    else if (isClosed)
                    {
                        next = points[0];
                    }
                    var v = Vector2D.Empty;
                    if (next != null && prev != null)
                    {
                        // When both neighbours exist, the handle direction does not depend on the
                        // point itself, only on the chord between its neighbours.
                        v = (next.Position - prev.Position) / k;
                    }
                    else if (next != null)
                    {
                        v = (next.Position - point.Position) / k;
                    }
                    else if (prev != null)
                    {
                        v = (point.Position - prev.Position) / k;
                    }
                    point.PreviousControlOffset = -v;
                    point.NextControlOffset = v;
                }
            }
        }

        /// <summary>
        /// Adds new control point.
        /// </summary>
        /// <param name="figure">Figure in which new control point is placed.</param>
        /// <param name="position">Position where control point is to be added.</param>
        internal IPathShapePoint AddPoint(IPathShapeFigure figure, Vector2D position)
        {
            // Appends at the end of the figure with a mode taken from NextSegmentIsCurve. It then
            // re-smooths the whole figure, which also recomputes the handles of the points added
            // earlier.
            var newPoint = figure.Shape.CreatePoint();
            newPoint.Position = position;
            if (!NextSegmentIsCurve)
            {
                newPoint.Mode = PathPointMode.Segment;
            }
            else
            {
                newPoint.Mode = PathPointMode.Symmetric;
            }
            figure.Points.Add(newPoint);
            SmoothCurve(figure);
            return newPoint;
        }

        /// <summary>
        /// Closes curve.
        /// </summary>
        /// <param name="figure">Figure of which curve has to be closed.</param>
        internal void CloseCurve(IPathShapeFigure figure)
        {
            // Reads Points[0], so the figure needs at least one point. Setting IsClosed before
            // SmoothCurve matters: the smoothing then wraps around, and the first and last points
            // get handles aimed across the closing segment.
            var firstPoint = figure.Points[0];
            if (!NextSegmentIsCurve)
            {
                firstPoint.Mode = PathPointMode.Segment;
            }
            else
            {
                firstPoint.Mode = PathPointMode.Symmetric;
            }
            figure.Shape.IsClosed = true;
            SmoothCurve(figure);
        }

        /// <summary>
        /// Inserts new control point into curve.
        /// </summary>
        /// <param name="figure">Figure in which new control point is placed.</param>
        /// <param name="position">Position where new control point is placed.</param>
        /// <param name="index">Index of control point where new control point is inserted.</param>
        /// <returns>Inserted control point.</returns>
        public IPathShapePoint AddPointAt(IPathShapeFigure figure, Vector2D position, int index)
        {
            // Splits the cubic segment that runs from the previous point to Points[index] at the
            // curve parameter t nearest to position, using de Casteljau subdivision. With index 0
            // the previous point wraps to the last point, which is the closing segment of a closed
            // shape. All offsets are computed before Insert, so the new point ends up directly
            // before current.
            var n = figure.Points.Count;
            var prev = figure.Points[index > 0 ? index - 1 : n - 1];
            var current = figure.Points[index];
            var prevPoint = prev.Position;
            var prevControl = PathShapeUtilities.GetNextControlPoint(prev);
            var curveControl = PathShapeUtilities.GetPreviousControlPoint(current);
            var curvePoint = current.Position;
            var t = GeometryUtilities.GetCubicBezierParameter(prevPoint, prevControl, curveControl, curvePoint, position);
            var point = figure.Shape.CreatePoint();
            point.Position = position;
            // These are the second-level de Casteljau points, written as quadratic blends of three
            // control points. They become the new point's two handles, stored relative to position
            // rather than to the computed curve point.
            point.PreviousControlOffset = prevPoint * (1 - t) * (1 - t) + prevControl * 2 * t * (1 - t) + curveControl * t * t - position;
            point.NextControlOffset = prevControl * (1 - t) * (1 - t) + curveControl * 2 * t * (1 - t) + curvePoint * t * t - position;
            // A segment stays straight. Otherwise Independent is chosen, because the two split
            // handles generally differ in length and direction.
            point.Mode = current.Mode == PathPointMode.Segment ? PathPointMode.Segment : PathPointMode.Independent;
            // The outer handles are shortened to the first-level subdivision points. Example: with
            // t = 0.5, prev's next handle now ends halfway between prevPoint and prevControl, and
            // current's previous handle ends halfway between curveControl and curvePoint.
            prev.NextControlOffset = prevPoint * (1 - t) + prevControl * t - prevPoint;
            current.PreviousControlOffset = curveControl * (1 - t) + curvePoint * t - curvePoint;
            figure.Points.Insert(index, point);
            return point;
        }

        /// <summary>
        /// Creates list of points from helper ink data. Builds spline and reduces.
        /// </summary>
        /// <param name="points">Point collection from helper ink.</param>
        /// <param name="viewModel">View model used to convert points into model coordinates.</param>
        /// <param name="smoothness">Spline smooth factor. 10 is maximum.</param>
        /// <returns>List of points corresponding helper ink points but transformed to be placed in appropriate shape.</returns>
        public List<IPathShapePoint> CreateShapePointsFromInk(IEnumerable<Vector2D> points, DrawingViewModel viewModel, double smoothness)
        {
            // Needs NewShape to be set, because every point is created through
            // NewShape.CreatePoint. The returned points are not added to any figure here.
            List<IPathShapePoint> result = new List<IPathShapePoint>();

            var list = points.Select((pt) => viewModel.ToModel(pt)).ToList();

            // Reduces points count.
            // To reduction we are using Douglas-Peucker algorithm.            
            var dist = MeasureUnit.ConvertTo(MeasureUnit.Millimeter, MeasureUnit.Pixel, DrawingUtilities.GetToleranceK(smoothness)) / viewModel.Zoom.Scale * viewModel.DrawingView.Dpi / 96.0;
            // The tolerance dist, computed above, turns smoothness into millimetres and then
            // pixels. Dividing by the zoom scale matches it to the model-space list, and dpi/96
            // adjusts it for the display. Higher tolerance removes more ink points before the
            // spline is fitted.
            list = DrawingUtilities.DouglasPeuckerReduction(list, dist).ToList();

            // The first result point is placed at the spline's start point, and every later point
            // is the end of one segment.
            var geo = DrawingUtilities.BuildSplineCrossPoints(list.ToArray(), 1.0);
            var newPoint = NewShape.CreatePoint();
            newPoint.Position = geo.StartPoint;
            result.Add(newPoint);

            // With only two points left, a straight cubic is built with handles at thirds.
            // Example: (0,0) and (9,0) give d = (3,0), so the first point's next handle is (3,0)
            // and the second point's previous handle is (−3,0).
            if (list.Count == 2)
            {
                var d = (list[1] - list[0]) / 3;
                result[0].NextControlOffset = d;
                newPoint = NewShape.CreatePoint();
                newPoint.Position = list[1];
                newPoint.PreviousControlOffset = -d;
                result.Add(newPoint);
            }
            else
            {
                foreach (var segment in geo.Segments)
                {
                    var seg = segment as DrawingCubicBezierSegment;
                    // Each cubic segment's ControlPoint1 becomes the previous point's outgoing
                    // handle, and ControlPoint2 becomes the new end point's incoming handle. Both
                    // are converted to offsets relative to their own point.
                    result[result.Count - 1].NextControlOffset = seg.ControlPoint1 - result[result.Count - 1].Position;
                    newPoint = NewShape.CreatePoint();
                    newPoint.Position = seg.EndPoint;
                    newPoint.PreviousControlOffset = seg.ControlPoint2 - seg.EndPoint;
                    result.Add(newPoint);
                }
            }
            return result;
        }

        /// <summary>
        /// Every selected point changes inside one transaction. Segment is assigned directly, and
        /// any other mode goes through PathShapeUtilities.ChangeMode. With nothing selected, an
        /// empty transaction is still opened and committed.
        /// </summary>
        public void SetPointsMode(PathPointMode mode)
        {
            ChangeTracker.BeginTransaction();
            foreach (var u in SelectedPoints)
            {
                if (mode == PathPointMode.Segment)
                {
                    u.Mode = mode;
                }
                else
                {
                    PathShapeUtilities.ChangeMode(u, mode);
                }
            }
            ChangeTracker.CommitTransaction();
        }

        [Command]
        public void SetSymmetricMode()
        {
            SetPointsMode(PathPointMode.Symmetric);
        }

        [Command]
        public void SetIndependentMode()
        {
            SetPointsMode(PathPointMode.Independent);
        }

        [Command]
        public void SetSmoothMode()
        {
            SetPointsMode(PathPointMode.Smooth);
        }

        [Command]
        public void SetSegmentMode()
        {
            SetPointsMode(PathPointMode.Segment);
        }

        [Command]
        public void StartNewShape()
        {
            // Clearing the shape selection also invalidates every selected point for the next
            // ValidateSelectedPoints call.
            NewShape = null;
            SelectionService.Clear();
            CreateNewShapeMode = true;
        }

        [Command]
        public void DoneNewShape()
        {
            // Ends creation mode without removing the shape built so far.
            NewShape = null;
            CreateNewShapeMode = false;
        }

        [Command]
        public void DeletePoints()
        {
            // Passes the live selection set. DeleteCollectionPoints removes points from their
            // figures, not from this set, and clears the set only at the end.
            DeleteCollectionPoints(SelectedPoints);
        }

        public bool DeletePointsIsEnabled()
        {
            return HasSelectedPoints;
        }

        /// <summary>
        /// Deletes collection of points.
        /// </summary>
        /// <param name="points">Points to delete.</param>
        public void DeleteCollectionPoints(IEnumerable<IPathShapePoint> points)
        {
            // One transaction covers point removal plus cleanup. Only shapes in
            // SelectionService.Selection are checked for empty figures and then for having no
            // figures at all. Empty figures in unselected shapes stay in place.
            ChangeTracker.BeginTransaction();
            foreach (var point in points)
            {
                point.Figure.Points.Remove(point);
            }

            // delete figures an shapes that have no more points
            var removeList = new List<IPathShape>();
            foreach (var obj in SelectionService.Selection)
            {
                var shape = obj as IPathShape;
                if (shape != null)
                {
                    var removeFigures = new List<IPathShapeFigure>();
                    foreach (var figure in shape.Figures)
                    {
                        if (figure.Points.Count == 0)
                        {
                            removeFigures.Add(figure);
                        }
                    }
                    // Figures and shapes are collected first and removed afterwards, so no
                    // collection is changed inside the loop that enumerates it.
                    foreach (var fig in removeFigures)
                    {
                        shape.Figures.Remove(fig);
                    }
                    if (shape.Figures.Count == 0)
                    {
                        removeList.Add(shape);
                    }
                }
            }

            // delete shapes
            foreach (var shape in removeList)
            {
                // Shapes left without figures are detached from their parent's Elements.
                shape.Parent.Elements.Remove(shape);
            }
            ChangeTracker.CommitTransaction();
            ClearSelectedPoints();
        }

        /// <summary>
        /// Moves selected control points by specified offset.
        /// </summary>
        /// <param name="delta">Move offset.</param>
        public void MovePoints(Vector2D delta)
        {
            // The delta is applied in each shape's external coordinates. Each point is converted
            // out, shifted and converted back, so the same delta moves points equally on screen,
            // whatever each shape's own transform is.
            ChangeTracker.BeginTransaction();
            foreach (var point in SelectedPoints)
            {
                var pos = point.Figure.Shape.ToExternalPoint(point.Position);
                pos += delta;
                point.Position = point.Figure.Shape.ToInternalPoint(pos);
            }
            ChangeTracker.CommitTransaction();
        }

        [Command]
        public void BreakAtPoint()
        {
            // Does nothing unless exactly one point is selected, which matches
            // BreakAtPointIsEnabled.
            if (SelectedPoints.Count == 1)
            {
                BreakAtPointCore(SelectedPoints.First());
            }
        }

        public bool BreakAtPointIsEnabled()
        {
            return IsSinglePointSelected;
        }

        /// <summary>
        /// Two cases are handled. A closed shape with more than one point is opened at the point.
        /// An open shape with more than two points is split at an interior point. Any other case,
        /// such as an endpoint or two points, commits an empty transaction.
        /// </summary>
        public void BreakAtPointCore(IPathShapePoint point)
        {
            var figure = point.Figure;
            var removingShape = figure.Shape;

            var n = figure.Points.IndexOf(point);
            ChangeTracker.BeginTransaction();
            // The point list is rotated so that point comes first, and a clone is appended so the
            // opened path starts and ends at the same spot. Example: A,B,C,D broken at C (n = 2)
            // first becomes C,D; then A,B is appended, giving C,D,A,B; finally the clone C′ is
            // added, giving C,D,A,B,C′.
            if (removingShape.IsClosed && figure.Points.Count > 1)
            {
                removingShape.IsClosed = false;
                List<IPathShapePoint> removePoints = new List<IPathShapePoint>();
                for (int i = 0; i < n; ++i)
                {
                    var p = figure.Points[0];
                    removePoints.Add(p);
                    figure.Points.Remove(p);
                }
                foreach (var p in removePoints)
                {
                    figure.Points.Add(p);
                }
                var newPoint = point.Clone();
                figure.Points.Add(newPoint);
                SelectPoint(newPoint, false);
            }
            else if (figure.Points.Count > 2 && (n != 0) && (n != figure.Points.Count - 1))
            {
                List<IPathShapePoint> removePoints = new List<IPathShapePoint>();
                for (int i = n + 1; i < figure.Points.Count; ++i)
                {
                    var p = figure.Points[i];
                    removePoints.Add(p);
                }
                foreach (var p in removePoints)
                {
                    figure.Points.Remove(p);
                }
                var newShape = CreateShape();
                // Style is copied between the original and the new shape.
                // StyledAutomated.CopyStyle is used when both shapes implement it, otherwise
                // DrawingStyleUtilities.CopyStyle.
                if (removingShape is StyledAutomated && newShape is StyledAutomated)
                {
                    (removingShape as StyledAutomated).CopyStyle(newShape as StyledAutomated);
                }
                else
                {
                    DrawingStyleUtilities.CopyStyle(removingShape, newShape);
                }

                var newFigure = newShape.CreateFigure();
                newShape.Figures.Add(newFigure);

                var newPoint = point.Clone();
                newFigure.Points.Add(newPoint);

                foreach (var p in removePoints)
                {
                    newFigure.Points.Add(p);
                }

                // The new shape goes right after the original in the parent's element order.
                var index = removingShape.Parent.Elements.IndexOf(removingShape);

                // Insert new shape after consistent position.
                removingShape.Parent.Elements.Insert(index + 1, newShape);
                SelectPoint(newPoint, false);
                // Add keeps the original shape selected and adds the new one. This keeps the clone
                // valid, since ValidateSelectedPoints drops any point whose shape is not in the
                // selection.
                SelectionService.Select(newShape, SelectionMode.Add);
            }
            ChangeTracker.CommitTransaction();
        }

        /// <summary>
        /// Gets value indicating whether single point is selected.
        /// </summary>
        public bool IsSinglePointSelected
        {
            get { return SelectedPoints.Count == 1; }
        }

        /// <summary>
        /// Gets value indicating whether at least one point is selected.
        /// </summary>
        public bool HasSelectedPoints
        {
            get { return SelectedPoints.Count > 0; }
        }

        /// <summary>
        /// Works only when more than one selected item is an IPathShape; the first one becomes the
        /// result. Geometries are taken from every shape, the first included, before its figures
        /// are removed, because CreateGeometry would otherwise see an emptied path. The first
        /// shape's transform is reset, its figures are rebuilt from the combined geometry, and the
        /// other shapes are detached. The selection is replaced with the result after the commit.
        /// </summary>
        private void CreateCompositeShape(Func<IList<DrawingGeometry>, DrawingGeometry> createComposite)
        {
            var list = SelectionService.Selection.OfType<IPathShape>().ToList();
            if (list.Count > 1)
            {
                ChangeTracker.BeginTransaction();
                var path = list[0];
                List<DrawingGeometry> geometries = new List<DrawingGeometry>();
                foreach (var p in list)
                {
                    geometries.Add(p.CreateGeometry());
                }

                for (int i = path.Figures.Count - 1; i >= 0; i--)
                {
                    path.Figures.RemoveAt(i);
                }

                var p1 = createComposite(geometries);

                path.ResetTransform();

                PathShapeGeometryBuilder.BuildGeometry(path, p1, 1.0);
                for (int i = 1; i < list.Count; ++i)
                {
                    var p = list[i];
                    p.Parent.Elements.Remove(p);
                }
                ChangeTracker.CommitTransaction();
                SelectionService.Select(path, SelectionMode.Replace);
            }
        }

        /// <summary>
        /// Groups the geometries without any boolean operation, so the result keeps each source
        /// outline as it is.
        /// </summary>
        private DrawingGeometry CreateJointGeometry(IList<DrawingGeometry> geometries)
        {
            DrawingGeometryGroup g = new DrawingGeometryGroup();
            foreach (var geo in geometries)
            {
                g.Add(geo);
            }
            return g;
        }

        /// <summary>
        /// A left fold over the list in selection order. Example: G0, G1, G2 give proc(proc(G0,
        /// G1), G2). For operations where order matters, the first selected shape is therefore the
        /// left-hand operand.
        /// </summary>
        private DrawingGeometry CreateBooleanGeometry(IList<DrawingGeometry> geometries, Func<DrawingGeometry, DrawingGeometry, DrawingGeometry> proc)
        {
            DrawingGeometry p1 = geometries[0];

            for (int i = 1; i < geometries.Count; ++i)
            {
                p1 = proc(p1, geometries[i]);
            }
            return p1;
        }

        [Command]
        public void Joint()
        {
            CreateCompositeShape(CreateJointGeometry);
        }

        /// <summary>
        /// Also requires SelectionService.IsAssignable to accept IPathShape. CreateCompositeShape
        /// still checks that at least two path shapes are selected.
        /// </summary>
        public bool JointIsEnabled()
        {
            return SelectionService.Selection.Count > 1 && SelectionService.IsAssignable(typeof(IPathShape));
        }

        [Command]
        public void Union()
        {
            // The processor is resolved on every invocation and captured by the lambda used for
            // each pairwise step.
            var proc = Container.Resolve<IDrawingProcessor>();
            CreateCompositeShape((list) =>
            CreateBooleanGeometry(
                list,
                (a, b) => proc.Union(a, b)
                ));
        }

        public bool UnionIsEnabled()
        {
            return SelectionService.Selection.Count > 1 && SelectionService.IsAssignable(typeof(IPathShape));
        }

        [Command]
        public void Intersect()
        {
            var proc = Container.Resolve<IDrawingProcessor>();
            CreateCompositeShape((list) =>
            CreateBooleanGeometry(
                list,
                (a, b) => proc.Intersect(a, b)
                ));
        }

        public bool IntersectIsEnabled()
        {
            return SelectionService.Selection.Count > 1 && SelectionService.IsAssignable(typeof(IPathShape));
        }

        [Command]
        public void Substract()
        {
            var proc = Container.Resolve<IDrawingProcessor>();
            CreateCompositeShape((list) =>
            CreateBooleanGeometry(
                list,
                (a, b) => proc.Substract(a, b)
                ));
        }


        public bool SubstractIsEnabled()
        {
            return SelectionService.Selection.Count > 1 && SelectionService.IsAssignable(typeof(IPathShape));
        }
    }
}
