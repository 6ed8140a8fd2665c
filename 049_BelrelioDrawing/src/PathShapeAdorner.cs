/*
 * Draws and edits the anchor points, control handles and segments of every selected path shape,
 * and turns pointer input into editing operations. A press picks one operation by hit priority:
 * erase when the input is an eraser, otherwise a handle, then an anchor point, then a curve
 * segment. Later moves, the release and a cancel go to that same operation. The release or cancel
 * then drops it. Handles are shown only while PathShapeService.SelectedPoints holds exactly one
 * point, and the same rule limits handle hit tests. Positions are mapped from shape coordinates
 * through ToExternalPoint to the model, and then to view coordinates.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
	public class PathShapeAdorner : Adorner
	{
		public PathShapeAdorner(IContainer container) : base(container)
		{
			PathShapeService = container.Resolve<PathShapeService>();
		}

		public PathShapeService PathShapeService { get; }

		private static readonly FillPattern pointFill = new SolidFill(Color.FromArgb(200, 0, 0, 255));
		private static readonly FillPattern pointSelectedFill = new SolidFill(Color.FromArgb(200, 255, 0, 0));
		private static readonly FillPattern pointControlFill = new SolidFill(Color.FromArgb(200, 0, 255, 0));

		private static readonly Pen pointPen = new Pen(new SolidFill(Color.White), 1);
		private static readonly Pen linePen = new Pen(new SolidFill(Color.DarkGray), 1, LinePattern.Dash, 0, StrokeCap.Round, StrokeJoin.Round);

		/// <summary>
		/// Hit and draw radius before scaling; every use multiplies it by
		/// ViewModel.DrawingView.AdornerScale, so at scale 1.5 circles and hit areas are 18 units
		/// in radius.
		/// </summary>
		private static double PointRadius = 12;

		/// <summary>
		/// The gesture in progress between pointer down and pointer up or cancel; null when idle,
		/// so moves with no active gesture are ignored.
		/// </summary>
		private OperationHandle operation;

		/// <summary>
		/// A handle lying over a point or a curve wins, because handles are tested first. With the
		/// eraser, an erase operation starts whatever lies under the pointer.
		/// </summary>
		protected override void OnPointerDown(MouseData data)
		{
			if (data.IsEraser)
			{
				operation = new ErasePathPointOperation(Container);
			}
			else
			{
				var ctrl = GetControlPointAt(data.Position);
				if (ctrl != null)
				{
					operation = new MoveControlPointOperation(Container, ctrl.Point, ctrl.PointKind);
				}

				if (operation == null)
				{
					var point = GetPointAt(data.Position);
					if (point != null)
					{
						operation = new MovePathPointOperation(Container, point);
					}
				}

				if (operation == null)
				{
					var point = GetCurveAt(data.Position);
					if (point != null)
					{
						// A curve hit first selects the segment's end point unless it is already
						// selected; with Shift or SelectMany the point is added to the selection
						// instead of replacing it.
						if (!PathShapeService.SelectedPoints.Contains(point))
						{
							PathShapeService.SelectPoint(point, data.ShiftPressed || PathShapeService.SelectMany);
						}
						// The segment runs from the previous point to the hit point; at index 0
						// the previous point wraps to the last one, which GetCurveAt returns only
						// for closed shapes.
						var p = point.Figure.Points.IndexOf(point);
						var prevPoint = point.Figure.Points[p == 0 ? point.Figure.Points.Count - 1 : p - 1];
						operation = new MovePathCurveOperation(Container, prevPoint, point);
					}
				}
			}

			if (operation != null)
			{
				// The chosen operation receives this same pointer-down event before any move
				// reaches it.
				operation.PointerDown(data);
			}
		}

		protected override void OnPointerMove(MouseData data)
		{
			if (operation != null)
			{
				operation.PointerMove(data);
			}
		}

		protected override void OnPointerUp(MouseData data)
		{
			if (operation != null)
			{
				operation.PointerUp(data);
				// Cleared so the next press chooses a new operation from scratch.
				operation = null;
			}
		}

		protected override void OnPointerCancel(MouseData data)
		{
			if (operation != null)
			{
				operation.PointerCancel(data);
				operation = null;
			}
		}

		public override void Draw(IDrawingContext context)
		{
			var pointRadius = PointRadius * ViewModel.DrawingView.AdornerScale;

			// Control lines are drawn before points and handles, so the circles cover the line
			// ends.
			if (PathShapeService.SelectedPoints.Count == 1)
			{
				// Draw control lines
				foreach (var ctrl in GetControlPoints())
				{
					var ctrlViewPosition = GetControlPointViewPosition(ctrl);
					// Each line joins a handle to the anchor that owns it, both mapped through the
					// shape's ToExternalPoint and then to the view.
					var point = ViewModel.ToView(ctrl.Point.Figure.Shape.ToExternalPoint(ctrl.Point.Position));
					context.DrawLine(ctrlViewPosition, point, linePen);
				}
			}

			// Draw all points
			foreach (var o in SelectionService.Selection)
			{
				if (o is IPathShape shape)
				{
					foreach (var figure in shape.Figures)
					{
						foreach (var point in figure.Points)
						{
							var viewPosition = ViewModel.ToView(shape.ToExternalPoint(point.Position));

							var fill = pointFill;
							if (PathShapeService.SelectedPoints.Contains(point))
							{
								fill = pointSelectedFill;
							}
							// DrawEllipse takes a top-left corner and a size, so subtracting the
							// radius centres the circle: at scale 1 a point at (50, 50) is drawn
							// in the 24 by 24 box from (38, 38).
							context.DrawEllipse(viewPosition - new Vector2D(pointRadius, pointRadius), new Vector2D(pointRadius * 2, pointRadius * 2), fill, pointPen);
						}
					}
				}
			}

			// Draw control points
			if (PathShapeService.SelectedPoints.Count == 1)
			{
				// Handles are drawn last so they sit on top of anchor points.
				foreach (var ctrl in GetControlPoints())
				{
					var ctrlViewPosition = GetControlPointViewPosition(ctrl);
					context.DrawEllipse(ctrlViewPosition - new Vector2D(pointRadius, pointRadius), new Vector2D(pointRadius * 2, pointRadius * 2), pointControlFill, pointPen);
				}
			}
		}

		/// <summary>
		/// Searches shapes, figures and points in order and returns the first anchor within the
		/// scaled radius, so overlapping points resolve to the earliest one.
		/// </summary>
		private IPathShapePoint GetPointAt(Vector2D position)
		{
			var pointRadius = PointRadius * ViewModel.DrawingView.AdornerScale;

			// Iterate thru all selected shapes
			foreach (var o in SelectionService.Selection)
			{
				if (o is IPathShape shape)
				{
					// Iterate all points
					foreach (var figure in shape.Figures)
					{
						foreach (var point in figure.Points)
						{
							var viewPosition = ViewModel.ToView(shape.ToExternalPoint(point.Position));

							if ((viewPosition - position).Length < pointRadius)
							{
								return point;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Tests only the handles listed by GetControlPoints, so it finds nothing unless exactly
		/// one point is selected.
		/// </summary>
		private ControlPointData GetControlPointAt(Vector2D position)
		{
			var pointRadius = PointRadius * ViewModel.DrawingView.AdornerScale;

			if (PathShapeService.SelectedPoints.Count == 1)
			{
				foreach (var ctrl in GetControlPoints())
				{
					var point = GetControlPointViewPosition(ctrl);

					if ((point - position).Length < pointRadius)
					{
						return ctrl;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The handle position comes from PathShapeUtilities.GetControlPoint in shape coordinates
		/// and is mapped to the view.
		/// </summary>
		private Vector2D GetControlPointViewPosition(ControlPointData data)
		{
			var ctrlViewPosition = ViewModel.ToView(data.Point.Figure.Shape.ToExternalPoint(PathShapeUtilities.GetControlPoint(data.Point, data.PointKind)));
			return ctrlViewPosition;
		}

		/// <summary>
		/// Names one handle: the point that owns it and whether it is that point's previous or next
		/// handle.
		/// </summary>
		private class ControlPointData
		{
			public ControlPointData(IPathShapePoint point, PathControlPointKind pointKind)
			{
				Point = point;
				PointKind = pointKind;
			}

			public IPathShapePoint Point { get; private set; }
			public PathControlPointKind PointKind { get; private set; }
		}

		/// <summary>
		/// Lists the handles of the two segments touching the single selected point. A point's mode
		/// governs the segment arriving at it. The incoming pair is skipped when the selected point
		/// is in Segment mode, and the outgoing pair when the next point is. The ends of open
		/// shapes lose their missing side. Example: in a closed four-point figure with index 0
		/// selected, the previous point is index 3 and the next is index 1.
		/// </summary>
		private IList<ControlPointData> GetControlPoints()
		{
			var result = new List<ControlPointData>();
			if (PathShapeService.SelectedPoints.Count == 1)
			{
				var selectedPoint = PathShapeService.SelectedPoints.First();
				var selectedFigure = selectedPoint.Figure;
				var selectedPoints = selectedFigure.Points;
				var i = selectedPoints.IndexOf(selectedPoint);
				var prevIndex = i == 0 ? selectedPoints.Count - 1 : i - 1;
				var prevPoint = selectedPoints[prevIndex];
				var nextIndex = i == selectedPoints.Count - 1 ? 0 : i + 1;
				var nextPoint = selectedPoints[nextIndex];
				var isPrevPointEnd = i == 0 && !selectedFigure.Shape.IsClosed;
				var isNextPointEnd = i == selectedPoints.Count - 1 && !selectedFigure.Shape.IsClosed;

				if (!isPrevPointEnd && selectedPoint.Mode != PathPointMode.Segment)
				{
					result.Add(new ControlPointData(prevPoint, PathControlPointKind.Next));
					result.Add(new ControlPointData(selectedPoint, PathControlPointKind.Previous));
				}

				if (!isNextPointEnd && nextPoint.Mode != PathPointMode.Segment)
				{
					result.Add(new ControlPointData(selectedPoint, PathControlPointKind.Next));
					result.Add(new ControlPointData(nextPoint, PathControlPointKind.Previous));
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the end point of the segment under a view position. Position and radius are
		/// converted to model units. Straight segments are tested by distance to their line, and
		/// cubic ones by crossing a square of side twice that radius around the position. Index 0
		/// is skipped on open shapes because no segment arrives at the first point.
		/// </summary>
		public IPathShapePoint GetCurveAt(Vector2D position)
		{
			var pointRadius = PointRadius * ViewModel.DrawingView.AdornerScale;
			var p = ViewModel.ToModel(position);
			var modelSize = ViewModel.SizeToModel(pointRadius);
			var r = new Rectangle2D(p.X - modelSize, p.Y - modelSize, modelSize * 2, modelSize * 2);

			// Iterate thru all selected shapes
			foreach (var o in SelectionService.Selection)
			{
				if (o is IPathShape shape)
				{
					// Iterate all points
					foreach (var figure in shape.Figures)
					{
						for (int i = 0; i < figure.Points.Count; i++)
						{
							if (i == 0 && !shape.IsClosed)
							{
								continue;
							}
							var prevPoint = figure.Points[i == 0 ? figure.Points.Count - 1 : i - 1];
							var point = figure.Points[i];
							if (point.Mode == PathPointMode.Segment)
							{
								if (GeometryUtilities.IsPointOnLine(shape.ToExternalPoint(point.Position), shape.ToExternalPoint(prevPoint.Position), p, modelSize))
								{
									return point;
								}
							}
							else
							{
								if (CubicBezierHelper.IsCrossRectangleAndSegment(r, shape.ToExternalPoint(prevPoint.Position), shape.ToExternalPoint(point.Position), shape.ToExternalPoint(PathShapeUtilities.GetNextControlPoint(prevPoint)), shape.ToExternalPoint(PathShapeUtilities.GetPreviousControlPoint(point))))
								{
									return point;
								}
							}
						}
					}
				}
			}
			return null;
		}

		public override void DrawOverlay(IDrawingContext context)
		{
			Draw(context);
		}

		/// <summary>
		/// The adorner claims input when a point, a handle or a curve segment lies under the
		/// pointer.
		/// </summary>
		public override bool HitTest(Vector2D point)
		{
			return GetPointAt(point) != null || GetControlPointAt(point) != null || GetCurveAt(point) != null;
		}
	}
}
