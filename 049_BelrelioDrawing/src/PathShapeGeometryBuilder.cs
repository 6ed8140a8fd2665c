/*
 * Turns a DrawingGeometry into the figures and points of an editable path shape. It uses visitors:
 * geometry.Build calls back PathShapeGeometryBuilder, which adds one figure per path geometry to
 * the shape. Each segment is then fed to PathShapeSegmentBuilder, which appends one path point per
 * segment. Lines, quadratic curves and arcs are all stored as cubic control offsets on those
 * points. Every figure lands on the same shape.
 */
using System;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    public class PathShapeGeometryBuilder : DrawingGeometryBuilderBase
    {
        private readonly double pointResolution;
        private readonly IPathShape shape;
        public static void BuildGeometry(IPathShape shape, DrawingGeometry geometry, double pointResolution = 1)
        {
            var pathShapeGeometryBuilder = new PathShapeGeometryBuilder(shape, pointResolution);
            geometry.Build(pathShapeGeometryBuilder);
        }
        public PathShapeGeometryBuilder(IPathShape shape, double pointResolution = 1)
        {
            this.pointResolution = pointResolution;
            this.shape = shape;
        }

        /// <summary>
        /// Each sub-geometry is built with a new builder for the same shape, so a group becomes
        /// several figures of one shape.
        /// </summary>
        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            foreach (var geometry in geometryGroup.SubGeometrys)
            {
                BuildGeometry(shape, geometry, pointResolution);
            }
        }

        /// <summary>
        /// The independent start point is added first because every segment builder reads
        /// figure.Points.Last() as its current point.
        /// </summary>
        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            var figure = shape.CreateFigure();
            shape.Figures.Add(figure);
            // Assigned per path geometry, so in a group the last path built decides IsClosed for
            // the whole shape.
            shape.IsClosed = pathGeometry.IsClosed;
            var startPoint = shape.CreatePoint();
            startPoint.Position = pathGeometry.StartPoint;
            startPoint.Mode = PathPointMode.Independent;
            figure.Points.Add(startPoint);
            foreach (var segment in pathGeometry.Segments)
            {
                PathShapeSegmentBuilder.BuildSegment(figure, segment);
            }
            // When a closed figure ends within 1% of its larger bounding-box side of its start,
            // the end point is taken as a duplicate of the start. For a 200x50 box that distance
            // is 2. Its incoming control offset moves to the first point, and the end point is
            // dropped.
            var bounds = Rectangle2D.BuildByPoints(figure.Points.Select(p => p.Position).ToArray());
            var delta = Math.Max(bounds.Width, bounds.Height) * 0.01;
            if (shape.IsClosed && figure.Points.Count > 2)
            {
                if ((figure.Points[0].Position - figure.Points[figure.Points.Count - 1].Position).Length < delta)
                {
                    figure.Points[0].PreviousControlOffset = figure.Points[figure.Points.Count - 1].PreviousControlOffset;
                    figure.Points.RemoveAt(figure.Points.Count - 1);
                }
            }
        }
    }

    public class PathShapeSegmentBuilder : DrawingSegmentBuilder
    {
        private readonly IPathShapeFigure figure;

        public static void BuildSegment(IPathShapeFigure figure, DrawingSegment segment)
        {
            var pathShapeSegmentBuilder = new PathShapeSegmentBuilder(figure);
            segment.Build(pathShapeSegmentBuilder);
        }
        public PathShapeSegmentBuilder(IPathShapeFigure figure)
        {
            this.figure = figure;
        }

        public override void BuildArc(DrawingArcSegment arcSegment)
        {
            // Degenerate arcs add nothing: an end point within 1e-9 of the current point, or radii
            // whose product is below 1e-9.
            var currentPoint = figure.Points.Last().Position;
            if ((currentPoint - arcSegment.EndPoint).Length < 0.000000001 || ((arcSegment.Size.X * arcSegment.Size.Y) < 0.000000001))
                return;

            // Start and end angles are measured after mapping to the canonical ellipse and
            // dividing by the radii, so they are parameter angles on a unit circle.
            var affineTransform = DrawingUtilities.BuildTransformToCanonicalEllipse(currentPoint, arcSegment);
            var startAngle = affineTransform.Apply(currentPoint).DivideComponents(arcSegment.Size).Angle;
            var endAngle = affineTransform.Apply(arcSegment.EndPoint).DivideComponents(arcSegment.Size).Angle;
            double a = arcSegment.Size.X;
            double b = arcSegment.Size.Y;
            // Large arcs are split at their middle angle into two arcs built recursively as small
            // arcs. Start 0 and end π/2 give alpha π/2, widened to 3π/2, and clockwise places the
            // midpoint at θ = 3π/4.
            if (arcSegment.IsLargeArc)
            {
                double alpha = Math.Abs(startAngle - endAngle);
                if (alpha < Math.PI)
                {
                    alpha = 2 * Math.PI - alpha;
                }

                double theta = startAngle + (arcSegment.SweepDirection == DrawingSweepDirection.Clockwise ? alpha / 2 : -alpha / 2);
                var newMiddlePoint = affineTransform.Inverse().Apply(new Vector2D(a * Math.Cos(theta), b * Math.Sin(theta)));
                BuildArc(new DrawingArcSegment(arcSegment.Size, arcSegment.RotationAngle, false, arcSegment.SweepDirection, newMiddlePoint));
                BuildArc(new DrawingArcSegment(arcSegment.Size, arcSegment.RotationAngle, false, arcSegment.SweepDirection, arcSegment.EndPoint));
            }
            else
            {
                // A small arc becomes one cubic. The control points lie along the ellipse tangent
                // at each end, and ellipseTangent is the derivative of the rotated ellipse at
                // parameter eta. The scale uses the angle difference Δ: for Δ = π/2, tan(Δ/2) = 1,
                // so arc = 1·(√7 − 1)/3 ≈ 0.549.
                var teta = GeometryUtilities.ConvertToRadians(arcSegment.RotationAngle);

                double tTetanDiv2 = Math.Tan((endAngle - startAngle) / 2);
                double arc = Math.Sin(endAngle - startAngle) * (Math.Sqrt(4 + 3 * tTetanDiv2 * tTetanDiv2) - 1) / 3;
                var ellipseTangent = new Func<double, Vector2D>(eta => new Vector2D(-a * Math.Cos(teta) * Math.Sin(eta) - b * Math.Sin(teta) * Math.Cos(eta), -a * Math.Sin(teta) * Math.Sin(eta) + b * Math.Cos(teta) * Math.Cos(eta)));
                var start = currentPoint;
                var end = arcSegment.EndPoint;
                var startTangent = start + arc * ellipseTangent(startAngle);
                var endTangent = end - arc * ellipseTangent(endAngle);
                var lastPathPointIndex = figure.Points.Count;
                // The outgoing control of the existing last point is set before the new end point
                // is appended.
                figure.Points[lastPathPointIndex - 1].NextControlOffset = startTangent - start;

                var endPathPoint = figure.Shape.CreatePoint();
                endPathPoint.Position = end;
                endPathPoint.PreviousControlOffset = endTangent - end;
                endPathPoint.Mode = PathPointMode.Independent;
                figure.Points.Add(endPathPoint);
            }
        }

        /// <summary>
        /// A straight line is stored as a cubic with its controls at the thirds and marked with
        /// PathPointMode.Segment. From (0,0) to (3,6) the offsets are (1,2) on the start and
        /// (-1,-2) on the end.
        /// </summary>
        public override void BuildLine(DrawingLineSegment lineSegment)
        {
            var lastPathPoint = figure.Points.Last();
            lastPathPoint.NextControlOffset = (lineSegment.EndPoint - lastPathPoint.Position) / 3;
            var endPathPoint = figure.Shape.CreatePoint();
            endPathPoint.Position = lineSegment.EndPoint;
            endPathPoint.PreviousControlOffset = (lastPathPoint.Position - lineSegment.EndPoint) / 3;
            endPathPoint.Mode = PathPointMode.Segment;
            figure.Points.Add(endPathPoint);
        }

        /// <summary>
        /// Degree elevation: each cubic control lies two thirds of the way from its end toward the
        /// quadratic control point. For (0,0), control (3,3) and end (6,0), the offsets are (2,2)
        /// and (-2,2).
        /// </summary>
        public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
        {
            var lastPathPoint = figure.Points.Last();
            lastPathPoint.NextControlOffset = 2.0 / 3.0 * (quadraticBezierSegment.ControlPoint - lastPathPoint.Position);
            var endPathPoint = figure.Shape.CreatePoint();
            endPathPoint.Position = quadraticBezierSegment.EndPoint;
            endPathPoint.PreviousControlOffset = 2.0 / 3.0 * (quadraticBezierSegment.ControlPoint - quadraticBezierSegment.EndPoint);
            endPathPoint.Mode = PathPointMode.Independent;
            figure.Points.Add(endPathPoint);
        }

        /// <summary>
        /// Cubic control points are stored as offsets from the end points they belong to.
        /// </summary>
        public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
        {
            var lastPathPoint = figure.Points.Last();
            lastPathPoint.NextControlOffset = cubicBezierSegment.ControlPoint1 - lastPathPoint.Position;
            var endPathPoint = figure.Shape.CreatePoint();
            endPathPoint.Position = cubicBezierSegment.EndPoint;
            endPathPoint.PreviousControlOffset = cubicBezierSegment.ControlPoint2 - cubicBezierSegment.EndPoint;
            endPathPoint.Mode = PathPointMode.Independent;
            figure.Points.Add(endPathPoint);
        }
    }
}
