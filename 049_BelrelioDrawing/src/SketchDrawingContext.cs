/*
 * Gives shapes a hand-drawn look by replacing their outlines with jittered polylines before
 * passing them to the wrapped context. Rectangles, ellipses and lines are first turned into paths.
 * For each path, the segment mapper turns every segment into a run of line segments, and each
 * segment starts where the previous one ended. The jitter comes from a small linear congruential
 * generator that is reseeded from each segment's hash. Text and images are not overridden here and
 * reach the base wrapper unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    public class SketchDrawingContext : DrawingContextWrapper
    {
        /// <summary>
        /// State of the pseudo-random generator. All four fields are zero until SetRandomSeed runs,
        /// and NextDouble divides by randomMod, so seeding must come first.
        /// </summary>
        private int randomA;
        private int randomB;
        private int randomSeed;
        private int randomMod;

        public SketchDrawingContext(IDrawingContext innerContext) : base(innerContext)
        {
            // Defaults: a target spacing of 10 units between points, step lengths that vary by up
            // to 60 percent, and a sideways factor of 0.3. Combined with the ±0.5 random range,
            // the sideways factor gives an offset of at most 0.15 of a step.
            SegmentLength = 10;
            SegmentVariance = 0.6;
            SegmentOffset = 0.3;
        }

        private void SetRandomSeed(int seed)
        {
            randomSeed = seed;
            randomA = 99997;
            randomB = 37;
            randomMod = 306783353;
        }

        private double NextDouble()
        {
            // The next value is |a·seed + b| mod m, so the stored seed stays between 0 and m − 1
            // and the result lies in [0, 1).
            randomSeed = Math.Abs(randomA * randomSeed + randomB) % randomMod;
            return (double)randomSeed / randomMod;
        }

        private double NextDouble(double minValue, double maxValue)
        {
            // Maps [0, 1) linearly onto [min, max). For example, with min −1 and max 1, a raw
            // value of 0.25 gives −0.5.
            return minValue + NextDouble() * (maxValue - minValue);
        }

        public double SegmentLength
        {
            get;
            set;
        }

        public double SegmentVariance
        {
            get;
            set;
        }

        public double SegmentOffset
        {
            get;
            set;
        }

        protected Vector2D CreateOrthoVector(Vector2D dir, Vector2D point)
        {
            // (dir.Y, −dir.X) is dir turned a quarter turn, with the same length, so the point is
            // pushed sideways from the line.
            return point + new Vector2D(dir.Y, -dir.X) * NextDouble(-0.5, 0.5) * SegmentOffset;
        }

        protected int GetPointCount(double length)
        {
            // Gives one point per SegmentLength of length, plus one. Math.Round rounds halves to
            // even, so length 25 with SegmentLength 10 gives round(2.5) + 1 = 3, and a zero length
            // gives 1.
            return (int)(Math.Round(length / SegmentLength) + 1);
        }

        protected Vector2D[] GetWiggles(Vector2D start, Vector2D end)
        {
            Vector2D delta = end - start;
            double deltaLength = delta.Length;
            int pointCount = GetPointCount(delta.Length);
            Vector2D delta1 = delta / pointCount;
            double delta1Length = delta1.Length;

            if (pointCount <= 0)
            {
                return new Vector2D[] { start, end };
            }

            List<Vector2D> result = new List<Vector2D>
            {
                start
            };

            Vector2D curPoint = start;
            double stepCoefSum = 0;
            for (int i = 1; i < pointCount; i++)
            {
                // Stretches or shrinks each step by a factor in [1 − SegmentVariance, 1 +
                // SegmentVariance), which is 0.4 to 1.6 with the default.
                double stepCoef = 1 + (NextDouble(-1, 1) * SegmentVariance);
                stepCoefSum += stepCoef;
                curPoint += delta1 * stepCoef;
                // The sideways jitter goes only into the emitted point. curPoint stays on the
                // straight line, so the offsets never add up along the stroke.
                Vector2D ortogonalPoint = CreateOrthoVector(delta1, curPoint);
                // Stops once the summed steps would pass the end. For example, from (0, 0) to (25,
                // 0) there are three nominal steps of about 8.33, so at most two inner points.
                if (stepCoefSum * delta1Length > deltaLength)
                {
                    break;
                }
                result.Add(ortogonalPoint);
            }

            // Both branches end with the exact end point, so the polyline always finishes
            // precisely at end.
            result.Add(end);

            return result.ToArray();
        }

        protected Vector2D GetWiggle(Vector2D point)
        {
            // Shifts each coordinate on its own by up to ±2·SegmentVariance, which is ±1.2 with
            // the default.
            return new Vector2D(point.X + NextDouble(-2, 2) * SegmentVariance, point.Y + NextDouble(-2, 2) * SegmentVariance);
        }

        private class DrawingSegmentMapper : DrawingSegmentBuilder
        {
            private SketchDrawingContext sketch;
            
            /// <summary>
            /// Segments store only their end points, so the caller supplies this segment's start
            /// from the previous segment's end.
            /// </summary>
            private Vector2D startPoint = Vector2D.Empty;
            private readonly List<DrawingSegment> resultSegments = new List<DrawingSegment>();
            private Vector2D lastPoint = Vector2D.Empty;

            public static Tuple<Vector2D, List<DrawingSegment>> Map(SketchDrawingContext sketch, Vector2D startPoint, DrawingSegment drawingSegment)
            {
                DrawingSegmentMapper mapper = new DrawingSegmentMapper();
                mapper.startPoint = startPoint;
                mapper.sketch = sketch;
                drawingSegment.Build(mapper);
                // Returns the point the next segment starts from, together with the replacement
                // segments. A fresh mapper is made for every segment, so the list never carries
                // over.
                return new Tuple<Vector2D, List<DrawingSegment>>(mapper.lastPoint, mapper.resultSegments);
            }

            public override void BuildArc(DrawingArcSegment arcSegment)
            {
                sketch.SetRandomSeed(arcSegment.GetHashCode());

                Vector2D startPoint1 = startPoint;
                Vector2D endPoint1 = arcSegment.EndPoint;
                double width = arcSegment.Size.X;
                double height = arcSegment.Size.Y;

                // A zero-area ellipse or a zero-length chord adds no segments; only its end point
                // is reported.
                if (Math.Abs(width * height) < 1E-9 ||
                    (startPoint1 - endPoint1).Length < 1E-9)
                {
                    lastPoint = arcSegment.EndPoint;
                    return;
                }

                // Expresses the chord in the ellipse's own axes by undoing its rotation, so the
                // ellipse can be treated as axis-aligned.
                Vector2D delta = (endPoint1 - startPoint1).Rotate(GeometryUtilities.ConvertToRadians(-arcSegment.RotationAngle));

                // Let (cx, cy) be the start point's offset from the unknown center. Both chord
                // ends must lie on the ellipse, and subtracting the two ellipse equations gives
                // the linear relation a11·cx + a33·cy + a01 = 0.
                double a11 = 2 * delta.X * height * height;
                double a33 = 2 * delta.Y * width * width;
                double a01 = delta.X * delta.X * height * height + delta.Y * delta.Y * width * width;

                double cx1, cy1, cx2, cy2;

                // Solves the linear relation for cx and substitutes it into h²·cx² + w²·cy² =
                // w²·h², which gives a quadratic in cy. The else branch solves for cy instead, for
                // when a11 is near zero.
                if (Math.Abs(a11) > 1E-9)
                {
                    double a = width * width * a11 * a11 + a33 * a33 * height * height;
                    double b = 2 * a01 * a33 * height * height;
                    double c = a01 * a01 * height * height - width * width * height * height * a11 * a11;
                    // Taking the absolute value keeps the square root defined, so a negative
                    // discriminant still gives numbers instead of NaN.
                    double D = Math.Sqrt(Math.Abs(b*b - 4*a*c));
                    cy1 = (-b + D) / (2*a);
                    cx1 = (-a01 - cy1*a33)/a11;
                    cy2 = (-b - D) / (2 * a);
                    cx2 = (-a01 - cy2 * a33) / a11;
                }
                else
                {
                    double a = width * width * a11 * a11 + a33 * a33 * height * height;
                    double b = 2 * a01 * a11 * width * width;
                    double c = a01 * a01 * width * width - width * width * height * height * a33 * a33;
                    double D = Math.Sqrt(Math.Abs(b * b - 4 * a * c));
                    cx1 = (-b + D) / (2 * a);
                    cy1 = (-a01 - cx1 * a11) / a33;
                    cx2 = (-b - D) / (2 * a);
                    cy2 = (-a01 - cx2 * a11) / a33;
                }

                // center1 and center2 are the start and end as seen from the first candidate
                // center; center3 is the start as seen from the second.
                Vector2D center1 = new Vector2D(cx1, cy1);
                Vector2D center2 = center1 + delta;
                Vector2D center3 = new Vector2D(cx2, cy2);

                // This is the angle between the two ends at the center. A large arc takes the
                // remaining 2π minus that angle, and a clockwise sweep makes the angle negative.
                double angle01 = GeometryUtilities.GetAngleBy3Points(center1, Vector2D.Empty, center2);

                if (arcSegment.IsLargeArc)
                {
                    angle01 = 2 * Math.PI - angle01; 
                }

                if (arcSegment.SweepDirection == DrawingSweepDirection.Clockwise)
                {
                    angle01 *= -1;
                }

                // centerSelection is true when the large-arc flag equals the clockwise flag.
                // center1 is kept when its orientation test returning 1 agrees with
                // centerSelection; otherwise center3 is used.
                bool centerSelection = arcSegment.IsLargeArc == (arcSegment.SweepDirection == DrawingSweepDirection.Clockwise);

                Vector2D center = (GeometryUtilities.GetAngleOrientation(center1, Vector2D.Empty, center2) == 1) == centerSelection ? center1 : center3;

                double externalStartAngle = center.Angle;

                AffineTransform transform = AffineTransform.CreateRotateTransform(
                    startPoint1,
                    GeometryUtilities.ConvertToRadians(-arcSegment.RotationAngle));
                transform = transform.Translate(center - startPoint1);

                AffineTransform externalTransform = transform.Inverse();
                // Approximates arc length as mean radius times swept angle. For radii 10 and 10
                // and a quarter turn, 15.7 gives round(1.57) + 1 = 3, plus 3 makes 6, so five
                // jittered samples precede the exact end point.
                int segmentCount = sketch.GetPointCount((height + width) / 2 * Math.Abs(angle01)) + 3;
                if (segmentCount <= 1)
                {
                    resultSegments.Add(arcSegment);
                }
                else
                {
                    for (int i = 1; i < segmentCount; i++)
                    {
                        var internalAngle = externalStartAngle + angle01 * i / segmentCount;
                        var internalPoint = new Vector2D( width * Math.Cos(internalAngle), height * Math.Sin(internalAngle));
                        var point = externalTransform.Apply(internalPoint);
                        resultSegments.Add(new DrawingLineSegment(sketch.GetWiggle(point)));
                    }
                    resultSegments.Add(new DrawingLineSegment(arcSegment.EndPoint));
                }
                lastPoint = arcSegment.EndPoint;
            }

            private void AddSegm(Vector2D start, Vector2D end)
            {
                // Seeds from the hash of the chord vector, the difference between end and start,
                // not from the segment object.
                sketch.SetRandomSeed((end - start).GetHashCode());
                var bezierSegs = sketch.GetWiggles(start, end);
                // Skips index 0, which is the start and is already the path's current point.
                for (int i = 1; i < bezierSegs.Length; i++)
                {
                    resultSegments.Add(new DrawingLineSegment(bezierSegs[i]));
                }
            }
            
            public override void BuildLine(DrawingLineSegment lineSegment)
            {
                AddSegm(startPoint, lineSegment.EndPoint);
                lastPoint = lineSegment.EndPoint;
            }

            public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
            {
                sketch.SetRandomSeed(quadraticBezierSegment.GetHashCode());

                Vector2D curBegin = startPoint;
                Vector2D curControl = quadraticBezierSegment.ControlPoint;
                Vector2D curEnd = quadraticBezierSegment.EndPoint;

                // Takes the sample count from the curve's approximate length. A length of 30 gives
                // 4 samples, at t = 0, 0.25, 0.5 and 0.75, before the end point.
                int pointCount = sketch.GetPointCount(GeometryUtilities.GetQuadraticBezierLength(curBegin, curControl, curEnd, 200));
                if (pointCount <= 1)
                {
                    resultSegments.Add(quadraticBezierSegment);
                }
                else
                {
                    // Because sampling starts at t = 0, the first emitted line goes to a jittered
                    // copy of the start point.
                    for (int i = 0; i < pointCount; i++)
                    {
                        resultSegments.Add(new DrawingLineSegment(
                                sketch.GetWiggle(
                                    GeometryUtilities.GetQuadraticBezierPoint(curBegin, curControl, curEnd, 1.0 * i / pointCount)))); 
                    }
                    resultSegments.Add(new DrawingLineSegment(quadraticBezierSegment.EndPoint)); // Add segment after to prevent float error
                }
                lastPoint = quadraticBezierSegment.EndPoint;
            }

            public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
            {
                sketch.SetRandomSeed(cubicBezierSegment.GetHashCode());

                Vector2D curBegin = startPoint;
                Vector2D curControl1 = cubicBezierSegment.ControlPoint1;
                Vector2D curControl2 = cubicBezierSegment.ControlPoint2;
                Vector2D curEnd = cubicBezierSegment.EndPoint;
                
                int pointCount = sketch.GetPointCount(GeometryUtilities.GetCubicBezierLength(curBegin, curControl1, curControl2, curEnd, 200));
                if (pointCount <= 1)
                {
                    resultSegments.Add(cubicBezierSegment);
                }
                else
                {
                    for (int i = 0; i < pointCount; i++)
                    {
                        resultSegments.Add(new DrawingLineSegment(
                                sketch.GetWiggle(
                                    GeometryUtilities.GetCubicBezierPoint(curBegin, curControl1, curControl2, curEnd, 1.0 * i / pointCount))));
                    }
                    resultSegments.Add(new DrawingLineSegment(cubicBezierSegment.EndPoint));// Add segment after to prevent float error
                }
                lastPoint = cubicBezierSegment.EndPoint;
                lastPoint = cubicBezierSegment.EndPoint;
            }
        }

        protected DrawingPathGeometry MapPathGeometry(DrawingPathGeometry pathGeometry)
        {
            var result = new DrawingPathGeometry(
                pathGeometry.StartPoint,
                pathGeometry.IsClosed,
                pathGeometry.IsFilled);
            // Each segment's reported end becomes the start of the next one. The path's own start
            // point is kept without jitter.
            Vector2D startPoint = pathGeometry.StartPoint;
            foreach (var segment in pathGeometry.Segments)
            {
                var tuple = DrawingSegmentMapper.Map(this, startPoint, segment);
                startPoint = tuple.Item1;
                foreach (var resultSegment in tuple.Item2)
                {
                    result.Add(resultSegment);
                }
            }

            return result;
        }

        protected void DrawMapPathGeometry(DrawingPathGeometry pathGeometry, FillPattern fill, Pen pen)
        {
            InnerContext.DrawGeometry(MapPathGeometry(pathGeometry), fill, pen);
        }

        private class DrawingGeometryMapper : DrawingGeometryBuilder
        {
            private SketchDrawingContext sketch;
            private DrawingGeometry resultGeometry;

            public static DrawingGeometry MapGeometry(DrawingGeometry geometry, SketchDrawingContext sketch)
            {
                DrawingGeometryMapper mapper = new DrawingGeometryMapper { sketch = sketch };
                geometry.Build(mapper);
                return mapper.resultGeometry;
            }
            public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
            {
                resultGeometry = sketch.MapPathGeometry(DrawingPathUtilities.ConvertEllipseToPath(ellipseGeometry.Location, ellipseGeometry.Size));
            }
            public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
            {
                resultGeometry = sketch.MapPathGeometry(DrawingPathUtilities.ConvertRectangleToPath(rectangleGeometry.Location, rectangleGeometry.Size, rectangleGeometry.CornerRadius));
            }
            public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
            {
                resultGeometry = sketch.MapPathGeometry(pathGeometry);
            }
            public override void BuildLineGeometry(DrawingLineGeometry lineGeometry)
            {
                resultGeometry = sketch.MapPathGeometry(DrawingPathUtilities.ConvertLineToPath(lineGeometry.StartPoint, lineGeometry.EndPoint));
            }

            public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
            {
                // The even-odd rule is replaced on the next line by the source group's rule. Each
                // child is mapped recursively.
                DrawingGeometryGroup group = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
                group.FillRule = geometryGroup.FillRule;
                foreach (var geom in geometryGroup.SubGeometrys)
                {
                    group.Add(MapGeometry(geom, sketch));
                }
                resultGeometry = group;
            }
        }

        public override void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            var geometry = DrawingPathUtilities.ConvertRectangleToPath(location, size, cornerRadius);
            DrawMapPathGeometry(geometry, fill, pen);
        }

        public override void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            var path = DrawingPathUtilities.ConvertLineToPath(startPoint, endPoint);
            // A line encloses nothing, so it is given the shared transparent fill.
            DrawMapPathGeometry(path, FillPattern.Transparent, pen);
        }

        public override void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            var geometry = DrawingPathUtilities.ConvertEllipseToPath(location, size);
            DrawMapPathGeometry(geometry, fill, pen);
        }

        public override void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            InnerContext.DrawGeometry(DrawingGeometryMapper.MapGeometry(geometry, this), fill, pen);
        }
    }
}
