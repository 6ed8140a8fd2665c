/*
 * Keeps the path-editing state that the adorner and the operations share: the set of selected
 * points, the flags for creating new shapes, and the point-mode commands. Every point-selection
 * change raises IsSinglePointSelected and HasSelectedPoints and refreshes command state, which the
 * commands' enable checks read. Points are added with AddPoint or AddPointAt, and ink strokes
 * become points through CreateShapePointsFromInk. SmoothCurve recomputes handle offsets from
 * neighbour positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
	public partial class PathShapeService : ViewModel
	{
		/// <summary>
		/// Supplies fresh shapes through CreateShape.
		/// </summary>
		private Func<IPathShape> factory;

		/// <summary>
		/// The points being edited; as a set it holds each point at most once. Entries may belong
		/// to shapes that have left the selection until ValidateSelectedPoints prunes them.
		/// </summary>
		public HashSet<IPathShapePoint> SelectedPoints { get; } = new HashSet<IPathShapePoint>();

		public PathShapeService(IContainer container, Func<IPathShape> factory) : base(container)
		{
			this.factory = factory;
			SelectionService = container.Resolve<SelectionService>();
			ChangeTracker = container.Resolve<ChangeTracker>();
		}

		public SelectionService SelectionService { get; }

		public ChangeTracker ChangeTracker { get; }

		public IPathShape CreateShape()
		{
			return factory();
		}

		public IPathShape NewShape { get; set; }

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

		private bool createNewShapeMode;

		public bool CreateNewShapeMode
		{
			get
			{ return createNewShapeMode; }
			set
			{ if (createNewShapeMode != value) { createNewShapeMode = value; RaisePropertyChanged(); } }
		}

		/// <summary>
		/// True by default, so points added while creating a shape get Symmetric mode; false gives
		/// Segment mode.
		/// </summary>
		private bool nextSegmentIsCurve = true;

		public bool NextSegmentIsCurve
		{
			get
			{ return nextSegmentIsCurve; }
			set
			{ if (nextSegmentIsCurve != value) { nextSegmentIsCurve = value; RaisePropertyChanged(); } }
		}

		private bool selectMany;

		public bool SelectMany
		{
			get
			{ return selectMany; }
			set
			{ if (selectMany != value) { selectMany = value; RaisePropertyChanged(); } }
		}

		[Command]
		public void StartNewShape()
		{
			// Starting a new shape clears the shape selection and the pending NewShape.
			NewShape = null;
			SelectionService.Clear();
			CreateNewShapeMode = true;
		}

		[Command]
		public void DoneNewShape()
		{
			NewShape = null;
			CreateNewShapeMode = false;
		}

		/// <summary>
		/// Drops points whose figure or shape is gone or whose shape is no longer selected. They
		/// are collected first because removing from the HashSet while enumerating it would throw.
		/// Notifications are raised only when something was removed.
		/// </summary>
		internal void ValidateSelectedPoints()
		{
			var invalidPoints = new List<IPathShapePoint>();
			foreach (var point in SelectedPoints)
			{
				if (point.Figure == null)
				{
					invalidPoints.Add(point);
				}
				else if (point.Figure.Shape == null)
				{
					invalidPoints.Add(point);
				}
				else
				{
					if (!SelectionService.Selection.Contains(point.Figure.Shape))
					{
						invalidPoints.Add(point);
					}
				}
			}

			foreach (var invalidPoint in invalidPoints)
			{
				SelectedPoints.Remove(invalidPoint);
			}

			if (invalidPoints.Count > 0)
			{
				RaisePropertyChanged(nameof(IsSinglePointSelected));
				RaisePropertyChanged(nameof(HasSelectedPoints));
				UpdateCommands();
			}
		}

		/// <summary>
		/// Without selectMany the point replaces the selection; with it the point is toggled, so a
		/// second click on a selected point deselects it.
		/// </summary>
		public void SelectPoint(IPathShapePoint point, bool selectMany)
		{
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

			RaisePropertyChanged(nameof(IsSinglePointSelected));
			RaisePropertyChanged(nameof(HasSelectedPoints));
			UpdateCommands();
		}

		/// <summary>
		/// Applies the same rules per point; with selectMany a point listed twice toggles back off.
		/// </summary>
		public void SelectPoints(System.Collections.Generic.IEnumerable<IPathShapePoint> points, bool selectMany)
		{
			if (!selectMany)
			{
				SelectedPoints.Clear();
			}

			foreach (var point in points)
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

			RaisePropertyChanged(nameof(IsSinglePointSelected));
			RaisePropertyChanged(nameof(HasSelectedPoints));
			UpdateCommands();
		}

		private void ClearSelectedPoints()
		{
			SelectedPoints.Clear();

			RaisePropertyChanged(nameof(IsSinglePointSelected));
			RaisePropertyChanged(nameof(HasSelectedPoints));
			UpdateCommands();
		}

		/// <summary>
		/// Sets mirrored handles on every point from its neighbours: the offset is (next - prev) /
		/// k, or the single neighbour's difference at open ends. Example with k = 4: neighbours at
		/// (0, 0) and (8, 0) give offsets (-2, 0) and (2, 0). A figure with one point is left
		/// unchanged.
		/// </summary>
		public void SmoothCurve(IPathShapeFigure figure, double k = 4)
		{
			var closed = figure.Shape.IsClosed;

			var points = figure.Points;
			var count = points.Count;
			if (points.Count > 1)
			{
				for (int i = 0; i < points.Count; i++)
				{
					var p = points[i];
					IPathShapePoint prev = null;
					IPathShapePoint next = null;
					// On closed shapes the indices wrap, so the first and last points are smoothed
					// like inner ones.
					if (i > 0)
					{
						prev = points[i - 1];
					}
					else if (closed)
					{
						prev = points[count - 1];
					}

					if (i < count - 1)
					{
						next = points[i + 1];
					}
					else if (closed)
					{
						next = points[0];
					}

					var dir = Vector2D.Empty;
					if ((next != null) && (prev != null))
					{
						dir = (next.Position - prev.Position) / k;
					}
					else if (next != null)
					{
						dir = (next.Position - p.Position) / k;
					}
					else if (prev != null)
					{
						dir = (p.Position - prev.Position) / k;
					}

					p.PreviousControlOffset = -dir;
					p.NextControlOffset = dir;
				}
			}
		}

		/// <summary>
		/// Appends a point whose mode comes from NextSegmentIsCurve, then resmooths the whole
		/// figure, so the handles of earlier points change too.
		/// </summary>
		internal IPathShapePoint AddPoint(IPathShapeFigure figure, Vector2D position)
		{
			var point = figure.Shape.CreatePoint();
			point.Position = position;
			if (!NextSegmentIsCurve)
			{
				point.Mode = PathPointMode.Segment;
			}
			else
			{
				point.Mode = PathPointMode.Symmetric;
			}
			figure.Points.Add(point);
			SmoothCurve(figure);
			return point;
		}

		/// <summary>
		/// The first point's mode is set because it now ends the closing segment from the last
		/// point; the figure is then resmoothed.
		/// </summary>
		internal void CloseCurve(IPathShapeFigure figure)
		{
			var point = figure.Points[0];
			if (!NextSegmentIsCurve)
			{
				point.Mode = PathPointMode.Segment;
			}
			else
			{
				point.Mode = PathPointMode.Symmetric;
			}
			figure.Shape.IsClosed = true;
			SmoothCurve(figure);
		}

		/// <summary>
		/// Splits the cubic from the previous point to figure.Points[index] at the parameter t
		/// nearest the position, using de Casteljau's construction so the curve keeps its shape.
		/// Index 0 splits the closing segment from the last point.
		/// </summary>
		public IPathShapePoint AddPointAt(IPathShapeFigure figure, Vector2D position, int index)
		{
			var prevPoint = figure.Points[index > 0 ? index - 1 : figure.Points.Count - 1];
			var nextPoint = figure.Points[index];
			var p0 = prevPoint.Position;
			var d0 = PathShapeUtilities.GetNextControlPoint(prevPoint);
			var d1 = PathShapeUtilities.GetPreviousControlPoint(nextPoint);
			var p1 = nextPoint.Position;
			var t = GeometryUtilities.GetCubicBezierParameter(p0, d0, d1, p1, position);
			var point = figure.Shape.CreatePoint();
			point.Position = position;
			// The second-level points of the construction become the new point's handles, measured
			// from position; at t = 0.5 the previous handle is p0/4 + d0/2 + d1/4 - position.
			point.PreviousControlOffset = p0 * (1 - t) * (1 - t) + d0 * 2 * t * (1 - t) + d1 * t * t - position;
			point.NextControlOffset = d0 * (1 - t) * (1 - t) + d1 * 2 * t * (1 - t) + p1 * t * t - position;
			// A straight segment stays straight; otherwise Independent mode lets the two new
			// handles differ.
			point.Mode = nextPoint.Mode == PathPointMode.Segment ? PathPointMode.Segment : PathPointMode.Independent;
			// The first-level points shorten the neighbours' handles to the split part; at t = 0.5
			// the previous point's next handle becomes half of d0 - p0.
			prevPoint.NextControlOffset = p0 * (1 - t) + d0 * t - p0;
			nextPoint.PreviousControlOffset = d1 * (1 - t) + p1 * t - p1;
			figure.Points.Insert(index, point);
			return point;
		}

		/// <summary>
		/// Converts an ink stroke in view coordinates to path points created from NewShape, which
		/// must be set. The points are mapped to the model, thinned with Douglas-Peucker, and
		/// fitted with cubic segments whose control points become handle offsets.
		/// </summary>
		public List<IPathShapePoint> CreateShapePointsFromInk(IEnumerable<Vector2D> points, DrawingViewModel viewModel, double smoothness)
		{
			var result = new List<IPathShapePoint>();
			IList<Vector2D> modelPoints = points.Select(pt => viewModel.ToModel(pt)).ToList();
			// The smoothness tolerance, in millimetres, is converted to pixels, divided by the
			// zoom scale and scaled by Dpi / 96; at zoom 2 the model tolerance is half that at
			// zoom 1.
			var rdpTolerance = MeasureUnit.ConvertTo(MeasureUnit.Millimeter, MeasureUnit.Pixel, DrawingUtilities.GetToleranceK(smoothness)) / viewModel.Zoom.Scale * viewModel.DrawingView.Dpi / 96;
			modelPoints = DrawingUtilities.DouglasPeuckerReduction(modelPoints, rdpTolerance);
			var geom = DrawingUtilities.BuildSplineCrossPoints(modelPoints.ToArray(), 1);
			var pt0 = NewShape.CreatePoint();
			pt0.Position = geom.StartPoint;
			result.Add(pt0);

			// With two points left, the handles sit a third of the way along the chord from each
			// end, which makes the cubic a straight line.
			if (modelPoints.Count == 2)
			{
				var ctrl = (modelPoints[1] - modelPoints[0]) / 3;
				result[0].NextControlOffset = ctrl;
				pt0 = NewShape.CreatePoint();
				pt0.Position = modelPoints[1];
				pt0.PreviousControlOffset = -ctrl;
				result.Add(pt0);
			}
			else
			{
				foreach (var bezier in geom.Segments)
				{
					var b = bezier as DrawingCubicBezierSegment;
					// Each segment sets the next handle of the last point added, then appends its
					// end point with the incoming handle.
					result[result.Count - 1].NextControlOffset = b.ControlPoint1 - result[result.Count - 1].Position;
					pt0 = NewShape.CreatePoint();
					pt0.Position = b.EndPoint;
					pt0.PreviousControlOffset = b.ControlPoint2 - b.EndPoint;
					result.Add(pt0);
				}
			}

			return result;
		}

		/// <summary>
		/// Segment mode is assigned directly; other modes go through PathShapeUtilities.ChangeMode.
		/// All the changes share one transaction.
		/// </summary>
		public void SetPointsMode(PathPointMode mode)
		{
			ChangeTracker.BeginTransaction();
			foreach (var pt in SelectedPoints)
			{
				if (mode == PathPointMode.Segment)
				{
					pt.Mode = mode;
				}
				else
				{
					PathShapeUtilities.ChangeMode(pt, mode);
				}
			}
			ChangeTracker.CommitTransaction();
		}
	}
}
