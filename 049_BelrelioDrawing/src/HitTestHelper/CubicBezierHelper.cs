/*
 * Decides whether a rectangle touches a path made of cubic Bezier segments. An open path hits when
 * some segment starts inside the rectangle or meets one of its edges. A closed path also hits when
 * the rectangle lies wholly inside it, found by counting how often a ray from the rectangle's
 * center crosses the boundary. Each curve-to-edge test moves the edge onto a vertical line, solves
 * the curve's X as a cubic in t, and keeps the roots whose Y falls on the edge. A null list from
 * these routines counts as a hit.
 */
namespace HitTestHelper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Numerics;
    using Belrelio;
    using Belrelio.Drawing;

    public static class CubicBezierHelper
    {
        /// <summary>
        /// Tolerance used by every comparison helper and by the root and length tests.
        /// </summary>
        const double eps = 1e-9;

        public delegate TOutput Converter<in TInput, out TOutput>(TInput input);

        /// <summary>
        /// Two-type-argument calls bind to this extension, since List&lt;T&gt;.ConvertAll takes
        /// only one type argument.
        /// </summary>
        public static List<TOutput> ConvertAll<T, TOutput>(this List<T> list, Converter<T, TOutput> converter)
        {
            var result = new List<TOutput>();
            foreach (var entry in list)
            {
                result.Add(converter(entry));
            }
            return result;
        }

        public static bool IsCrossRectangleAndPath(Rectangle2D rectangle, DrawingBezierPathGeometry path)
        {
            if (!path.IsClosed)
                return IsCrossRectangleAndUnclosedPath(rectangle, path);
            else
                return IsCrossWithClosedPath(rectangle, path);
        }

        /// <summary>
        /// Each segment starts at the previous segment's end point; the loop stops at the first
        /// segment that touches the rectangle.
        /// </summary>
        static bool IsCrossRectangleAndUnclosedPath(Rectangle2D rectangle, DrawingBezierPathGeometry path)
        {
            var start = path.StartPoint;
            foreach (var segment in path.Segments)
            {
                if (IsCrossRectangleAndSegment(rectangle, start, segment))
                    return true;
                start = segment.EndPoint;
            }
            return false;
        }

        /// <summary>
        /// The boundary test runs first. If no segment touches the rectangle, the rectangle is
        /// wholly inside or wholly outside the shape, so one point, its center, decides.
        /// </summary>
        static bool IsCrossWithClosedPath(Rectangle2D rectangle, DrawingBezierPathGeometry path)
        {
            path = path.Clone();
            path.MakeComplete();
            if (IsCrossRectangleAndUnclosedPath(rectangle, path))
                return true;
            var nondegenPath = ConvertGeometryToNondegenerateForCrossing(rectangle.Center, path);
            // A null path means an end point lies within eps of the center, which puts the center
            // on the boundary, so it counts as a hit.
            if (nondegenPath == null)
                return true;
            var crossCount = 0;
            var start = nondegenPath.StartPoint;
            var line1 = Vector2D.Empty;
            // The ray runs from line1 to a far point on the X axis. The path was rotated so this
            // direction points into the widest angular gap between end points, which keeps the ray
            // off the end points shared by two segments.
            var line2 = new Vector2D(8.988465674311579E+307, 0);
            foreach (var segment in nondegenPath.Segments)
            {
                var crossResult = CrossCubuicBezierAndSegm(start, segment.ControlPoint1, segment.ControlPoint2, segment.EndPoint, line1, line2);
                if (crossResult == null)
                    return true;
                crossCount += crossResult.Count;
                start = EndPointCollector.GetEndPoint(segment);
            }
            // An odd count means the center, and so the whole rectangle, is inside. A ray from
            // inside a convex shape crosses once; from outside it crosses zero or two times.
            return (crossCount % 2) == 1;
        }

        /// <summary>
        /// Returns null when an end point lies within eps of origin. Otherwise it returns the path
        /// transformed with origin and the middle angle of the widest gap between end points seen
        /// from origin.
        /// </summary>
        static DrawingBezierPathGeometry ConvertGeometryToNondegenerateForCrossing(Vector2D origin, DrawingBezierPathGeometry path)
        {
            var geometry = path.ToPathGeometry();
            var points = EndPointCollector.GetEndPoints(geometry);
            var angles = new List<double>();
            foreach (var pStart in points)
            {
                var pMove = pStart - origin;
                if (pMove.Length < eps)
                {
                    return null;
                }
                angles.Add(pMove.Angle);
            }
            angles.Sort();
            // Adding the smallest angle plus 2π also measures the gap that wraps around. For
            // angles 0.1, 1.0 and 4.0, the gaps are 0.9, 3.0 and 2.383, so the middle of the
            // widest, 2.5, is used.
            angles.Add(angles[0] + 2 * Math.PI);
            var maxDiffAngle = 0.0;
            var maxDiffAngleCenter = 0.0;
            for (int i = 0; i < angles.Count - 1; ++i)
            {
                var a1 = angles[i];
                var a2 = angles[i + 1];
                var diff = a2 - a1;
                if (diff > maxDiffAngle)
                {
                    maxDiffAngle = diff;
                    maxDiffAngleCenter = (a1 + a2) / 2;
                }
            }
            var antiRotateMatr = AffineTransform.CreateRotateTransform(origin, -maxDiffAngleCenter) * AffineTransform.CreateTranslateTransform(-origin);
            return path.Apply(antiRotateMatr);
        }

        /// <summary>
        /// A segment that crosses no edge is entirely inside or entirely outside the rectangle, so
        /// checking its start point covers the inside case.
        /// </summary>
        public static bool IsCrossRectangleAndSegment(Rectangle2D rectangle, Vector2D start, DrawingCubicBezierSegment segment)
        {
            var cp1 = segment.ControlPoint1;
            var cp2 = segment.ControlPoint2;
            var end = segment.EndPoint;
            return ContainsPoint(rectangle, start) || 
                IsCrossCubuicBezierAndSegm(start, cp1, cp2, end, rectangle.TopLeft, rectangle.TopRight) || 
                IsCrossCubuicBezierAndSegm(start, cp1, cp2, end, rectangle.BottomLeft, rectangle.BottomRight) || 
                IsCrossCubuicBezierAndSegm(start, cp1, cp2, end, rectangle.TopLeft, rectangle.BottomLeft) || 
                IsCrossCubuicBezierAndSegm(start, cp1, cp2, end, rectangle.TopRight, rectangle.BottomRight);
        }

        /// <summary>
        /// Inclusive within eps. Nothing is contained unless Left ≤ Right and Top ≤ Bottom.
        /// </summary>
        static bool ContainsPoint(Rectangle2D rectangle, Vector2D point)
        {
            return IsInInterval(point.X, rectangle.Left, rectangle.Right) && IsInInterval(point.Y, rectangle.Top, rectangle.Bottom);
        }

        public static bool IsCrossCubuicBezierAndSegm(Vector2D start, Vector2D cp1, Vector2D cp2, Vector2D end, Vector2D p1, Vector2D p2)
        {
            var crossPoints = CrossCubuicBezierAndSegm(start, cp1, cp2, end, p1, p2);
            return crossPoints == null || crossPoints.Count > 0;
        }

        /// <summary>
        /// Transforms the curve so that the call below can treat p1→p2 as x = 0 with y from 0 to
        /// its length. The points found are mapped back with the inverse transform. When p1 and p2
        /// coincide within eps, only the shift is applied.
        /// </summary>
        public static List<Vector2D> CrossCubuicBezierAndSegm(Vector2D start, Vector2D cp1, Vector2D cp2, Vector2D end, Vector2D p1, Vector2D p2)
        {
            AffineTransform transform;
            if ((p1 - p2).Length > eps)
                transform = AffineTransform.CreateRotateTransform(p1, Math.PI / 2 - (p2 - p1).Angle) * AffineTransform.CreateTranslateTransform(-p1);
            else
                transform = AffineTransform.CreateTranslateTransform(-p1);
            start = transform.Apply(start);
            cp1 = transform.Apply(cp1);
            cp2 = transform.Apply(cp2);
            end = transform.Apply(end);
            var inversedTransform = transform.Inverse();
            var crossPoints = CrossCubuicBezierAndVertSegm(start.X, cp1.X, cp2.X, end.X,
                0, start.Y, cp1.Y, cp2.Y, end.Y, 0, (p2 - p1).Length);
            if (crossPoints != null)
                return crossPoints.ConvertAll<Vector2D, Vector2D>(inversedTransform.Apply);
            else
                return null;
        }

        /// <summary>
        /// Keeps the roots t of X(t) = xDesired whose Y lies in [yLeft, yRight] and returns the
        /// curve points at those t.
        /// </summary>
        public static List<Vector2D> CrossCubuicBezierAndVertSegm(double x0, double x1, double x2, double x3, double xDesired,
                                                                  double y0, double y1, double y2, double y3, double yLeft, double yRight)
        {
            var tList = SolveCubicBezierEquation(x0, x1, x2, x3, xDesired);
            if (tList == null)
            {
                if (Math.Abs(x0 - xDesired) < eps) // вырожденный случай (кривая лежит на прямой отрезка)
                {
                    // A null from the solver means X equals xDesired for every t. Eleven evenly
                    // spaced t values then stand in for the overlap, and the Y filter keeps those
                    // that fall on the segment.
                    tList = new List<double>{ 0, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1 };
                }
                else 
                    return null;
            }
            tList = tList.Where(t => IsInInterval(GetPoint(y0, y1, y2, y3, t), yLeft, yRight)).ToList();
            return tList.ConvertAll<double, Vector2D>(t => GetPoint(new Vector2D(x0, y0), new Vector2D(x1, y1), new Vector2D(x2, y2), new Vector2D(x3, y3), t));
        }

        public static Vector2D GetPoint(Vector2D start, Vector2D cp1, Vector2D cp2, Vector2D end, double t)
        {
            return new Vector2D(GetPoint(start.X, cp1.X, cp2.X, end.X, t), 
                                GetPoint(start.Y, cp1.Y, cp2.Y, end.Y, t));
        }

        /// <summary>
        /// One coordinate of a cubic Bezier in Bernstein form. At t = 0.5 it gives (k0 + 3·k1 +
        /// 3·k2 + k3) / 8.
        /// </summary>
        public static double GetPoint(double k0, double k1, double k2, double k3, double t)
        {
            return k0 * (1 - t) * (1 - t) * (1 - t) + k1 * 3 * t * (1 - t) * (1 - t) + k2 * 3 * t * t * (1 - t) + k3 * t * t * t;
        }

        /// <summary>
        /// Rewrites the coordinate as a·t³ + b·t² + c·t + d, with d = k0 − value, and returns the
        /// roots in [0, 1]. It falls back to lower degrees as leading coefficients vanish. Example:
        /// k = 0, 1/3, 2/3, 1 gives a = b = 0 and c = 1, so value 0.25 yields t = 0.25.
        /// </summary>
        public static List<double> SolveCubicBezierEquation(double k0, double k1, double k2, double k3, double value)
        {
            // Cubic Equation
            double a = -k0 + 3 * k1 - 3 * k2 + k3, b = 3 * k0 - 6 * k1 + 3 * k2, c = -3 * k0 + 3 * k1, d = k0 - value;
            if (!IsZero(a))
            {
                // Substituting t = y − b/(3a) gives y³ + p·y + q = 0. dd is (p/3)³ + (q/2)², made
                // complex so its square root exists when dd is negative.
                var p = (3 * a * c - b * b) / (3 * a * a);
                var q = (2 * b * b * b - 9 * a * b * c + 27 * a * a * d) / (27 * a * a * a);
                var dd = p * p * p / 27 + q * q / 4;
                Complex dComplex = new Complex(dd, 0), qComplex = new Complex(q, 0), pComplex = new Complex(p, 0);
                var rt1 = Complex.Pow(-qComplex / 2 + Complex.Sqrt(dComplex), 1.0 / 3);
                // Taking v = −p/(3u) makes u·v = −p/3, which pairs the two cube roots for
                // Cardano's formulas.
                var rt2 = -pComplex / 3 / rt1;
                var rt01 = b / (3 * a);
                var t1 = rt1 + rt2 - rt01;
                var t2 = -(rt1 + rt2) / 2 + Complex.ImaginaryOne * (rt1 - rt2) / 2 * Math.Sqrt(3) - rt01;
                var t3 = -(rt1 + rt2) / 2 - Complex.ImaginaryOne * (rt1 - rt2) / 2 * Math.Sqrt(3) - rt01;
                var res = new List<double>();
                // A root is kept only if its imaginary part is under eps and its real part lies in
                // [0, 1] within eps.
                if (IsZero(t1.Imaginary) && IsInInterval(t1.Real, 0, 1))
                    res.Add(t1.Real);
                if (IsZero(t2.Imaginary) && IsInInterval(t2.Real, 0, 1))
                    res.Add(t2.Real);
                if (IsZero(t3.Imaginary) && IsInInterval(t3.Real, 0, 1))
                    res.Add(t3.Real);
                return res;
            }
            // Square root Equation
            if (!IsZero(b))
            {
                a = b;
                b = c;
                c = d;
                var discr = b * b - 4 * a * c;
                var res = new List<double>();
                // A discriminant down to −eps still counts; Math.Abs keeps Sqrt from returning NaN
                // for it.
                if (IsMoreEq(discr, 0))
                {
                    var sqrt = Math.Sqrt(Math.Abs(discr));
                    var t1 = (-b - sqrt) / (2 * a);
                    var t2 = (-b + sqrt) / (2 * a);
                    if (IsInInterval(t1, 0, 1))
                        res.Add(t1);
                    if (IsInInterval(t2, 0, 1) && !IsEq(t1, t2))
                        res.Add(t2);
                }
                return res;
            }
            // Linear Equation
            if (!IsZero(c))
            {
                a = c;
                b = d;
                var t = -b / a;
                var res = new List<double>();
                if (IsInInterval(t, 0, 1))
                    res.Add(t);
                return res;
            }
            // Constant Equation
            if (!IsZero(d))
            {
                // A nonzero constant has no solution, so the list is empty. This differs from the
                // null returned when the constant is zero.
                return new List<double>();
            }
            return null;
        }

        /// <summary>
        /// Holds when left − eps &lt; value &lt; right + eps.
        /// </summary>
        static bool IsInInterval(double value, double left, double right)
        {
            return IsLessEq(left, value) && IsLessEq(value, right);
        }

        static bool IsMore(double value1, double value2)
        {
            return value1 - eps > value2;
        }

        static bool IsMoreEq(double value1, double value2)
        {
            return value1 + eps > value2;
        }

        static bool IsLess(double value1, double value2)
        {
            return value2 - eps > value1;
        }

        static bool IsLessEq(double value1, double value2)
        {
            return value2 + eps > value1;
        }

        static bool IsEq(double value1, double value2)
        {
            return Math.Abs(value1 - value2) < eps;
        }

        static bool IsZero(double value)
        {
            return Math.Abs(value) < eps;
        }
    }
}
