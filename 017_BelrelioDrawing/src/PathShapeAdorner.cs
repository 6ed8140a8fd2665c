/*
 * Shows and edits the points of selected path shapes. On pointer down it picks one operation by
 * priority: eraser input erases; otherwise it tries a control handle, then a path point, then a
 * curve segment under the pointer. The chosen operation receives the rest of the gesture and is
 * dropped on release or cancel. Drawing paints dashed handle lines, each point as a circle, and
 * green handles on top. Handles exist only while exactly one point is selected, and hit radii are
 * PointRadius scaled by the view's adorner scale.
 */
using System.Linq;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing
{
    public class PathShapeAdorner : Adorner
    {
        //======================================================
        //Constructors

        public PathShapeAdorner(IContainer container): base(container) {
            PathShapeService = container.Resolve<PathShapeService>();
        }

        //======================================================
        //Properties

        public PathShapeService PathShapeService { get; }

        //======================================================
        //Events processing

        private OperationHandle operation;

        protected override void OnPointerDown(MouseData data) {
            if (data.IsEraser) {
                // Eraser input skips all hit tests, because the erase operation finds the points
                // itself.
                operation = new ErasePathPointOperation(Container);
            } else {
                // Handles are tested before points, so a handle lying over a point wins.
                ControlPointData controlPoint = GetControlPointAt(data.Position);
                if (controlPoint.IsNotNull()) {
                    operation = new MoveControlPointOperation(Container, controlPoint.Point, controlPoint.PointKind);
                }

                // Each later test runs only while no operation has been chosen yet.
                if (operation.IsNull()) {
                    IPathShapePoint point = GetPointAt(data.Position);
                    if (point != null) {
                        operation = new MovePathPointOperation(Container, point);
                    }
                }

                if (operation.IsNull()) {
                    IPathShapePoint curveBoundary = GetCurveAt(data.Position);
                    if (curveBoundary.IsNotNull()) {
                        // Pressing a segment selects its end point unless it is already selected,
                        // which also makes that point's handles appear.
                        if (!PathShapeService.SelectedPoints.Contains(curveBoundary)) {
                            PathShapeService.SelectPoint(curveBoundary, data.ShiftPressed || PathShapeService.SelectMany);
                        }

                        int n = curveBoundary.Figure.Points.IndexOf(curveBoundary);
                        // The segment runs from the previous point to the hit point, and index 0
                        // wraps to the last point, the closing segment of a closed shape. Example:
                        // with four points, a hit on index 0 drags the segment from index 3 to
                        // index 0.
                        IPathShapePoint previousСurveBoundary = curveBoundary.Figure.Points[n == 0 ? curveBoundary.Figure.Points.Count - 1 : n - 1];
                        operation = new MovePathCurveOperation(Container, previousСurveBoundary, curveBoundary);
                    }
                }
            }
            if (operation != null) {
                // The press is handed to the new operation so it sees the gesture from its start;
                // with no hit, nothing happens.
                operation.PointerDown(data);
            }
        }

        protected override void OnPointerMove(MouseData data) {
            if (operation != null) {
                operation.PointerMove(data);
            }
        }

        protected override void OnPointerUp(MouseData data) {
            if (operation != null) {
                operation.PointerUp(data);
                // Clearing the field ends the gesture, so the next press starts a new search.
                operation = null;
            }
        }

        protected override void OnPointerCancel(MouseData data) {
            if (operation != null) {
                operation.PointerCancel(data);
                operation = null;
            }
        }

        //======================================================
        //Adorner implementation

        private static readonly FillPattern pointFill = new SolidFill(Color.FromArgb(200, 0, 0, 255));
        /// <summary>
        /// All marker fills use alpha 200, so content under the markers stays partly visible.
        /// </summary>
        private static readonly FillPattern pointSelectedFill = new SolidFill(Color.FromArgb(200, 255, 0, 0));
        private static readonly FillPattern pointControlFill = new SolidFill(Color.FromArgb(200, 0, 255, 0));
        private static readonly Pen pointPen = new Pen(new SolidFill(Color.White), 1);
        private static readonly Pen linePen = new Pen(new SolidFill(Color.DarkGray), 1, LinePattern.Dash, 0, StrokeCap.Round, StrokeJoin.Round);

        /// <summary>
        /// Marker radius in view units before scaling; with an adorner scale of 2, circles and hit
        /// areas have radius 24.
        /// </summary>
        private static double PointRadius = 12;

        /// <summary>
        /// Names one handle: the path point that owns it and whether it is that point's Previous or
        /// Next control point.
        /// </summary>
        private class ControlPointData
        {
            public ControlPointData(IPathShapePoint point, PathControlPointKind pointKind) {
                Point = point;
                PointKind = pointKind;
            }

            public IPathShapePoint Point { get; private set; }

            public PathControlPointKind PointKind { get; private set; }
        }

        /// <summary>
        /// Paints dashed lines first, then all points, then handles, so points never hide handles.
        /// </summary>
        public override void Draw(IDrawingContext context) {
            double pointRadius = PointRadius * ViewModel.DrawingView.AdornerScale;

            //Draw control polyline
            if (PathShapeService.SelectedPoints.Count == 1) {
                foreach (ControlPointData controlPointData in GetControlPoints()) {
                    Vector2D controlPoint = GetControlPointViewPosition(controlPointData);
                    // Each line joins a handle to its owning point, which can be a neighbour of
                    // the selected point.
                    Vector2D point = ViewModel.ToView(controlPointData.Point.Figure.Shape.ToExternalPoint(controlPointData.Point.Position));
                    context.DrawLine(controlPoint, point, linePen);
                }
            }

            //Draw all path points
            foreach (object item in SelectionService.Selection) {
                IPathShape shape = item as IPathShape;
                if (shape != null) {
                    foreach (IPathShapeFigure curve in shape.Figures) {
                        foreach (IPathShapePoint point in curve.Points) {
                            Vector2D p = ViewModel.ToView(shape.ToExternalPoint(point.Position));
                            FillPattern fill = pointFill;
                            if (PathShapeService.SelectedPoints.Contains(point)) {
                                fill = pointSelectedFill;
                            }
                            context.DrawEllipse(p - new Vector2D(pointRadius, pointRadius), new Vector2D(pointRadius * 2, pointRadius * 2), fill, pointPen);
                        }
                    }
                }
            }

            //Draw all control handles
            if (PathShapeService.SelectedPoints.Count == 1) {
                foreach (ControlPointData controlPointData in GetControlPoints()) {
                    Vector2D controlPoint = GetControlPointViewPosition(controlPointData);
                    context.DrawEllipse(controlPoint - new Vector2D(pointRadius, pointRadius), new Vector2D(pointRadius * 2, pointRadius * 2), pointControlFill, pointPen);
                }
            }
        }

        public override void DrawOverlay(IDrawingContext context) {
            // The overlay shows the same markers as Draw.
            Draw(context);
        }

        /// <summary>
        /// Returns the first point within the scaled radius, in selection, figure and point order,
        /// or null.
        /// </summary>
        private IPathShapePoint GetPointAt(Vector2D position) {
            double pointRadius = PointRadius * ViewModel.DrawingView.AdornerScale;
            foreach (object item in SelectionService.Selection) {
                IPathShape shape = item as IPathShape;
                if (shape != null) {
                    foreach (IPathShapeFigure curve in shape.Figures) {
                        foreach (IPathShapePoint point in curve.Points) {
                            if ((ViewModel.ToView(shape.ToExternalPoint(point.Position)) - position).Length < pointRadius) {
                                return point;
                            }
                        }
                    }
                }
            }
            return null;
        }

        private ControlPointData GetControlPointAt(Vector2D position) {
            double pointRadius = PointRadius * ViewModel.DrawingView.AdornerScale;
            // Handles can be hit only while exactly one point is selected, which is also the only
            // time they are drawn.
            if (PathShapeService.SelectedPoints.Count == 1) {
                foreach (ControlPointData controlPointData in GetControlPoints()) {
                    if ((GetControlPointViewPosition(controlPointData) - position).Length < pointRadius) {
                        return controlPointData;
                    }
                }
            }
            return null;
        }

        //This method transforms model to view coordinate system
        private Vector2D GetControlPointViewPosition(ControlPointData data) {
            // Control points are stored in the shape's internal coordinates and pass through
            // external model coordinates to the view.
            return ViewModel.ToView(data.Point.Figure.Shape.ToExternalPoint(
                PathShapeUtilities.GetControlPoint(data.Point, data.PointKind)));
        }

        /// <summary>
        /// Returns up to four handles for the two segments meeting at the single selected point;
        /// the list is empty for any other selection count.
        /// </summary>
        private IList<ControlPointData> GetControlPoints() {
            List<ControlPointData> controlPoints = new List<ControlPointData>();
            if (PathShapeService.SelectedPoints.Count == 1) {
                IPathShapePoint point = PathShapeService.SelectedPoints.First();
                IList<IPathShapePoint> points = point.Figure.Points;
                
                int n = points.IndexOf(point);
                // Neighbour indices wrap around: with three points and n = 0, left is index 2 and
                // right is index 1.
                int nleft = n == 0 ? points.Count - 1 : n - 1;
                IPathShapePoint left = points[nleft];

                int nright = n == points.Count - 1 ? 0 : n + 1;
                IPathShapePoint right = points[nright];

                // Only open shapes have a first point without an incoming segment and a last point
                // without an outgoing one.
                bool isFirst = n == 0 && !point.Figure.Shape.IsClosed;
                bool isLast = n == points.Count - 1 && !point.Figure.Shape.IsClosed;

                // A segment's mode is read from its end point: the incoming segment uses
                // point.Mode and the outgoing one uses right.Mode. Straight segments get no
                // handles.
                if (!isFirst && point.Mode != PathPointMode.Straight) {
                    controlPoints.Add(new ControlPointData(left, PathControlPointKind.Next));
                    controlPoints.Add(new ControlPointData(point, PathControlPointKind.Previous));
                }
                if (!isLast && right.Mode != PathPointMode.Straight) {
                    controlPoints.Add(new ControlPointData(point, PathControlPointKind.Next));
                    controlPoints.Add(new ControlPointData(right, PathControlPointKind.Previous));
                }
            }
            return controlPoints;
        }

        /// <summary>
        /// Returns the end point of the first segment passing within the scaled radius of position,
        /// or null; all tests run in model coordinates.
        /// </summary>
        public IPathShapePoint GetCurveAt(Vector2D position) {
            double pointRadius = PointRadius * ViewModel.DrawingView.AdornerScale;
            Vector2D modelPosition = ViewModel.ToModel(position);

            double modelPointRadius = ViewModel.SizeToModel(pointRadius);
            // Square with sides twice the model radius, centred on the pointer, used for the
            // Bezier test.
            Rectangle2D rect = new Rectangle2D(modelPosition.X - modelPointRadius, modelPosition.Y - modelPointRadius, modelPointRadius * 2, modelPointRadius * 2);

            foreach (object item in SelectionService.Selection) {
                IPathShape shape = item as IPathShape;
                if (shape != null) {
                    foreach (IPathShapeFigure curve in shape.Figures) {
                        for (int i = 0; i < curve.Points.Count; i++) {
                            // Segment i runs from point i-1 to point i; the closing segment at i =
                            // 0 exists only when the shape is closed.
                            if (i == 0 && !shape.IsClosed) {
                                continue;
                            }
                            IPathShapePoint point1 = curve.Points[i == 0 ? curve.Points.Count - 1 : i - 1];
                            IPathShapePoint point2 = curve.Points[i];
                            if (point2.Mode == PathPointMode.Straight) {
                                // Straight segments are checked with IsPointOnLine between the two
                                // end points, using the model radius as tolerance.
                                if (GeometryUtilities.IsPointOnLine(shape.ToExternalPoint(point2.Position), shape.ToExternalPoint(point1.Position), modelPosition, modelPointRadius)) {
                                    return point2;
                                }
                            } else {
                                // Curved segments test whether the cubic from point1 to point2,
                                // with point1's next and point2's previous control points, crosses
                                // the square.
                                bool isCrossing = CubicBezierHelper.IsCrossRectangleAndSegment(rect, shape.ToExternalPoint(point1.Position), shape.ToExternalPoint(point2.Position),
                                    shape.ToExternalPoint(PathShapeUtilities.GetNextControlPoint(point1)), shape.ToExternalPoint(PathShapeUtilities.GetPreviousControlPoint(point2)));
                                if (isCrossing) {
                                    return point2;
                                }
                            }
                        }
                    }
                }
            }
            
            return null;
        }

        public override bool HitTest(Vector2D point) {
            // Points, handles and segments all count as hits, and evaluation stops at the first
            // one found.
            return GetPointAt(point) != null || GetControlPointAt(point) != null || GetCurveAt(point) != null;
        }
    }
}
