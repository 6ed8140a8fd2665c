namespace Belrelio.Drawing
{
    using System;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Class that describe geometry in 2D, that uses in <see cref="DrawingContext"/> for creating drawing shape.
    /// </summary>
    public abstract class DrawingGeometry
    {
        /// <summary>
        /// Build geometry and data for building.
        /// </summary>
        /// <param name="builder">Geometry builder.</param>
        public abstract void Build(DrawingGeometryBuilder builder);

        /// <summary>
        /// Get bounding box of given geometry.
        /// </summary>
        /// <returns>
        /// Bounding box of this geometry.
        /// </returns>
        public Rectangle2D GetBoundingBox()
        {
            // The box is computed by visiting the geometry with a private builder, so every
            // geometry kind is handled in one place without adding a method to each subclass.
            return BoundingBoxBuilder.BuildGeometry(this);
        }

        /// <summary>
        /// Each Build* override replaces builtRectangle rather than merging, so one builder
        /// instance measures exactly one geometry.
        /// </summary>
        private class BoundingBoxBuilder : DrawingGeometryBuilder
        {
            private Rectangle2D builtRectangle;

            /// <summary>
            /// A fresh builder per call keeps nested measurements (group members) from sharing
            /// state.
            /// </summary>
            public static Rectangle2D BuildGeometry(DrawingGeometry geometry)
            {
                var builder = new BoundingBoxBuilder();
                geometry.Build(builder);
                // If the geometry never calls back into the builder, this returns the default
                // Rectangle2D.
                return builder.builtRectangle;
            }

            public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
            {
                this.builtRectangle = new Rectangle2D(ellipseGeometry.Location, ellipseGeometry.Size);
            }

            public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
            {
                this.builtRectangle = new Rectangle2D(rectangleGeometry.Location, rectangleGeometry.Size);
            }

            /// <summary>
            /// The path box starts as a zero-size rectangle at the start point, so a path with no
            /// segments still yields that point.
            /// </summary>
            public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
            {
                var geometryData = new BoundingBoxPathCurData
                {
                    CurRect = new Rectangle2D(pathGeometry.StartPoint, Vector2D.Empty),
                    EndPoint = pathGeometry.StartPoint,
                };


                // Aggregate threads the running box and the current end point through the segments
                // in order; each segment needs the previous end point as its own start.
                geometryData = pathGeometry.Segments.Aggregate(geometryData, BoundingBoxSegmentBuilder.BuildGeometry);

                this.builtRectangle = geometryData.CurRect;
            }

            /// <summary>
            /// Carries the union so far and the pen position between segments.
            /// </summary>
            private struct BoundingBoxPathCurData
            {
                public Rectangle2D CurRect { get; set; }
                public Vector2D EndPoint { get; set; }
            }

            private class BoundingBoxSegmentBuilder : DrawingSegmentBuilder
            {
                private BoundingBoxPathCurData startData;
                private BoundingBoxPathCurData endData;
                private Vector2D startPoint;

                /// <summary>
                /// Builds one segment relative to the previous end point and returns the updated
                /// running data.
                /// </summary>
                public static BoundingBoxPathCurData BuildGeometry(
                    BoundingBoxPathCurData curData,
                    DrawingSegment segment)
                {
                    var builder = new BoundingBoxSegmentBuilder { startData = curData, startPoint = curData.EndPoint };
                    segment.Build(builder);
                    return builder.endData;
                }

                /// <summary>
                /// Unions the segment box into the running box and moves the pen to the segment
                /// end.
                /// </summary>
                private void Merge(Rectangle2D rect, Vector2D endPoint)
                {
                    this.endData = new BoundingBoxPathCurData
                    {
                        CurRect = this.startData.CurRect | rect,
                        EndPoint = endPoint,
                    };
                }

                /// <summary>
                /// A line from (2,5) to (0,1) gives size (-2,-4); GetPositiveRectangle turns it
                /// into location (0,1), size (2,4) before the union.
                /// </summary>
                public override void BuildLine(DrawingLineSegment lineSegment)
                {
                    this.Merge(
                        new Rectangle2D(startPoint, lineSegment.EndPoint - startPoint).GetPositiveRectangle(),
                        lineSegment.EndPoint);
                }

                /// <summary>
                /// The chord box is widened by each point where the arc's ellipse is widest or
                /// tallest and that the sweep passes, so an arc that bulges beyond its end points
                /// stays inside the box.
                /// </summary>
                public override void BuildArc(DrawingArcSegment arcSegment)
                {
                    var rect = new Rectangle2D(startPoint, arcSegment.EndPoint - startPoint).GetPositiveRectangle();
                    double a = arcSegment.Size.X, b = arcSegment.Size.Y;
                    // A degenerate arc has no ellipse (the transform throws for it), so it keeps the chord box.
                    if (Math.Abs(a * b) >= 1e-9 && (arcSegment.EndPoint - startPoint).Length >= 1e-9)
                    {
                        // Radii too short to reach both ends are scaled up until they do, as SVG and WPF draw such an arc.
                        var half = (arcSegment.EndPoint - startPoint).Rotate(GeometryUtilities.ConvertToRadians(-arcSegment.RotationAngle)) / 2;
                        var scale = Math.Max(1, Math.Sqrt((half.X * half.X / (a * a)) + (half.Y * half.Y / (b * b))));
                        a *= scale;
                        b *= scale;
                        var transform = DrawingUtilities.BuildTransformToCanonicalEllipse(startPoint, new DrawingArcSegment(new Vector2D(a, b), arcSegment.RotationAngle, arcSegment.IsLargeArc, arcSegment.SweepDirection, arcSegment.EndPoint));
                        var inverse = transform.Inverse();
                        Vector2D start = transform.Apply(startPoint), end = transform.Apply(arcSegment.EndPoint);
                        // Angles are taken on the ellipse's unit circle and measured along the sweep
                        // from the start, so a point lies on the arc when it comes before the end.
                        double startAngle = new Vector2D(start.X / a, start.Y / b).Angle, sweep = arcSegment.SweepDirection == DrawingSweepDirection.Clockwise ? 1 : -1;
                        Func<double, double> along = t => ((((t - startAngle) * sweep) % (2 * Math.PI)) + (2 * Math.PI)) % (2 * Math.PI);
                        double endAngle = along(new Vector2D(end.X / a, end.Y / b).Angle);
                        // The first angle and the one opposite give the ellipse's leftmost and
                        // rightmost points; the second and its opposite give its top and bottom.
                        foreach (var first in new[] { Math.Atan2(inverse.M01 * b, inverse.M00 * a), Math.Atan2(inverse.M11 * b, inverse.M10 * a) })
                            for (var t = first; t < first + (2 * Math.PI); t += Math.PI)
                                if (along(t) < endAngle)
                                    rect = rect | new Rectangle2D(inverse.Apply(new Vector2D(a * Math.Cos(t), b * Math.Sin(t))), Vector2D.Empty);
                    }

                    this.Merge(rect, arcSegment.EndPoint);
                }

                /// <summary>
                /// The box of the start, control and end points encloses the curve, because a
                /// Bezier lies inside the hull of its control points; it may be larger than the
                /// curve itself.
                /// </summary>
                public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
                {
                    this.Merge(
                        Rectangle2D.BuildByPoints(startPoint, quadraticBezierSegment.ControlPoint, quadraticBezierSegment.EndPoint),
                        quadraticBezierSegment.EndPoint);
                }

                /// <summary>
                /// Same hull bound as the quadratic case, using both control points.
                /// </summary>
                public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
                {
                    this.Merge(
                        Rectangle2D.BuildByPoints(startPoint, cubicBezierSegment.ControlPoint1, cubicBezierSegment.ControlPoint2, cubicBezierSegment.EndPoint),
                        cubicBezierSegment.EndPoint);
                }
            }

            public override void BuildLineGeomtry(DrawingLineGeometry lineGeometry)
            {
                // The size is end minus start and may be negative, so it is normalized as in the
                // line segment case.
                this.builtRectangle = new Rectangle2D(lineGeometry.StartPoint, lineGeometry.EndPoint - lineGeometry.StartPoint).GetPositiveRectangle();
            }

            public override void BuildGeomtryGroup(DrawingGeometryGroup geometryGroup)
            {
                // Each member is measured with its own builder and the boxes are united.
                this.builtRectangle = Rectangle2D.UnionAll(geometryGroup.SubGeometrys.Select(g => g.GetBoundingBox()));
            }
        }
    }
}
