using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio
{
        /// <summary>
        /// Stateless helpers. Every zero or equality test uses an absolute tolerance of 1e-9, so
        /// results at that scale depend on the units of the coordinates.
        /// </summary>
        public static class GeometryUtilities
        {
            /// <summary>
            /// The absolute tolerance of the zero and equality tests.
            /// </summary>
            public const double Epsilon = 1e-9;

            #region углы
            public static double ConvertToDegrees(this double angle)
            {
                // Example: Math.PI gives 180, and Math.PI / 2 gives 90.
                return (angle / Math.PI) * 180;
            }

            public static double ConvertToRadians(this double angle)
            {
                return (angle * Math.PI) / 180;
            }

            /// <summary>
            /// Returns the unsigned angle at p2 between the legs to p1 and p3, in radians within
            /// [0, π]. A leg shorter than 1e-9 yields 0 instead of dividing by zero.
            /// </summary>
            public static double GetAngleBy3Points(Vector2D p1, Vector2D p2, Vector2D p3)
            {
                var v1 = (p1 - p2);
                var v2 = (p3 - p2);
                if (v1.Length < Epsilon || v2.Length < Epsilon)
                    return 0;
                // Clamping stops a cosine that rounding pushed past ±1 from turning Math.Acos into
                // NaN.
                return Math.Acos(MathUtilities.Clamp((v1.X * v2.X + v1.Y * v2.Y) / v1.Length / v2.Length, -1, 1));
            }

            /// <summary>
            /// Law of cosines gives the angle opposite side a, in radians. Example: a = b = c gives
            /// cos 0.5 and π/3. A zero-length b or c yields 0, and clamping also absorbs side
            /// lengths that cannot form a triangle.
            /// </summary>
            public static double GetAngleInTriangle(double a, double b, double c)
            {
                if (Math.Abs(b) < Epsilon || Math.Abs(c) < Epsilon)
                    return 0;
                var cos = (b * b + c * c - a * a) / (2 * b * c);
                return Math.Acos(MathUtilities.Clamp(cos, -1, 1));
            }

            /// <summary>
            /// This is the sign of the cross product of a→b and b→c. 1 and -1 mark opposite turn
            /// directions; 0 means the points are collinear or repeated.
            /// </summary>
            public static int GetAngleOrientation(Vector2D a, Vector2D b, Vector2D c)
            {
                Vector2D v1 = b - a;
                Vector2D v2 = c - b;
                return Math.Sign(v1.X * v2.Y - v1.Y * v2.X);
            }

            /// <summary>
            /// Unsigned difference in degrees within [0, 180]. It goes through the scalar product
            /// of unit vectors, so wrap-around is handled: 350 and 10 give 20.
            /// </summary>
            public static double AngleDiffInDegrees(double angle1, double angle2)
            {
                var v1 = Vector2D.FromPolar(1, ConvertToRadians(angle1));
                var v2 = Vector2D.FromPolar(1, ConvertToRadians(angle2));

                double prod = v1 * v2;
                return ConvertToDegrees(Math.Acos(MathUtilities.Clamp(prod, -1, 1)));
            }

            /// <summary>
            /// Snaps to the nearest right angle. An exact tie at 45 goes to the value checked
            /// first, so 45 gives 0 and 135 gives 90. Anything not within 45 of 0, 90 or 180
            /// becomes 270.
            /// </summary>
            public static int GetRectangleAngleInDegrees(double angle)
            {
                if (AngleDiffInDegrees(0, angle) <= 45) return 0;
                if (AngleDiffInDegrees(90, angle) <= 45) return 90;
                if (AngleDiffInDegrees(180, angle) <= 45) return 180;
                return 270;
            }
            #endregion

            #region точки на прямых и плоскостях
            public static bool PointsOnSameLine(params Vector2D[] vectors)
            {
                // Two or fewer points always lie on one line.
                if (vectors.Length <= 2)
                    return true;

                // Skips points that coincide with the first, so the line is defined by two
                // distinct points. A duplicate of the first point would give a = b = 0, and every
                // residual would then pass.
                int start = 1;
                for (; start < vectors.Length && vectors[0].Equals(vectors[start], Epsilon); start++)
                { }

                // все точки одинаковые
                if (start >= vectors.Length)
                    return true;

                // The line is a·x + b·y + c = 0 through both points. The residual is not
                // normalised, so the 1e-9 tolerance tightens as the two defining points move
                // apart.
                double a = vectors[start].Y - vectors[0].Y;
                double b = vectors[0].X - vectors[start].X;
                double c = -(a * vectors[0].X + b * vectors[0].Y);
                for (int i = start + 1; i < vectors.Length; i++)
                    if (Math.Abs(a * vectors[i].X + b * vectors[i].Y + c) > Epsilon)
                        return false;
                return true;
            }

            /// <summary>
            /// Tests for a zero cross product of the two direction vectors. A pair of coincident
            /// points counts as parallel to anything. The tolerance is absolute, so it tightens for
            /// longer segments.
            /// </summary>
            public static bool IsParallelLine(Vector2D p1, Vector2D p2, Vector2D q1, Vector2D q2)
            {
                double a1 = p2.Y - p1.Y;
                double b1 = p1.X - p2.X;
                double a2 = q2.Y - q1.Y;
                double b2 = q1.X - q2.X;
                double res = a1 * b2 - a2 * b1;
                return Math.Abs(res) < Epsilon;
            }

            /// <summary>
            /// Параметр точки на линии start-end
            /// </summary>
            public static double GetParamOfPointOnLine(this Vector2D start, Vector2D end, Vector2D point)
            {
                double c, angleAtStart;
                c = (end - start).Length;

                if (Math.Abs(c) < Epsilon)
                    return 0;

                angleAtStart = GetAngleBy3Points(point, start, end);

                return (point - start).Length * Math.Cos(angleAtStart) / c;
            }

            /// <summary>
            /// Расстояние до прямой, заданной двумя точками
            /// </summary>
            public static double GetDistanceToLine(Vector2D point, Vector2D linePoint1, Vector2D linePoint2)
            {
                double a, b, c, D;
                a = (linePoint1 - linePoint2).Length;

                if (a < Epsilon)
                    return (point - linePoint1).Length;

                b = linePoint2.Y - linePoint1.Y;
                c = linePoint1.X - linePoint2.X;
                D = -(b * linePoint1.X + c * linePoint1.Y);

                return Math.Abs(b * point.X + c * point.Y + D) / Math.Sqrt(b * b + c * c);
            }

            /// <summary>
            /// Like GetDistanceToLine but the sign is kept and tells the side. With the line
            /// (0,0)-(10,0), (5,3) gives -3 and (5,-3) gives 3. Coincident line points still return
            /// an unsigned distance.
            /// </summary>
            public static double GetOrientedDistanceToLine(Vector2D point, Vector2D linePoint1, Vector2D linePoint2)
            {
                double a, b, c, D;
                a = (linePoint1 - linePoint2).Length;

                if (a < Epsilon)
                    return (point - linePoint1).Length;

                b = linePoint2.Y - linePoint1.Y;
                c = linePoint1.X - linePoint2.X;
                D = -(b * linePoint1.X + c * linePoint1.Y);

                return (b * point.X + c * point.Y + D) / Math.Sqrt(b * b + c * c);
            }

            /// <summary>
            /// True when point lies within tolerance of the segment start-end.
            /// </summary>
            public static bool IsPointOnLine(Vector2D start, Vector2D end, Vector2D point, double tolerance)
            {
                var t = GetParamOfPointOnLine(start, end, point);
                if (t <= 0)
                    return (point - start).Length <= tolerance;
                if (t >= 1)
                    return (point - end).Length <= tolerance;
                return GetDistanceToLine(point, start, end) <= tolerance;
            }

            /// <summary>
            /// Even-odd test of point against the closed polygon through points.
            /// </summary>
            public static bool IsPointInPolygon(Vector2D point, IList<Vector2D> points)
            {
                bool inside = false;
                for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
                {
                    if ((points[i].Y > point.Y) != (points[j].Y > point.Y) &&
                        point.X < (points[j].X - points[i].X) * (point.Y - points[i].Y) / (points[j].Y - points[i].Y) + points[i].X)
                        inside = !inside;
                }
                return inside;
            }

            // зеркалирование точки на прямой через прямую
            public static Vector2D Mirror(Vector2D a1, Vector2D a2, Vector2D b1)
            {
                double bAngle = (b1 - a1).Angle - (a2 - a1).Angle;
                return a2 + (a1 - a2).Rotate(-bAngle).GetReScaleVector((b1 - a1).Length);
            }

            #endregion

            /// <summary>
            /// Вычисление площади треугольника 
            /// </summary>
            public static double CalcTriangleSquare(Vector2D p1, Vector2D p2, Vector2D p3)
            {
                double a = (p1 - p2).Length, b = (p2 - p3).Length, c = (p3 - p1).Length;
                double p = (a + b + c) / 2;
                return Math.Sqrt(p * (p - a) * (p - b) * (p - c));
            }
            /// <summary>
            /// Вычисление минимальных и максимальных координат
            /// </summary>
            public static Rectangle2D CalculateBounds(IEnumerable<Vector2D> points)
            {
                bool hasValidPoints = false;
                double minX = double.NaN, minY = double.NaN, maxX = double.NaN, maxY = double.NaN;
                foreach (var point in points)
                {
                    // The first point seeds the extremes because Math.Min and Math.Max would carry
                    // the NaN initial values through every step.
                    if (!hasValidPoints)
                    {
                        minX = maxX = point.X;
                        minY = maxY = point.Y;
                        hasValidPoints = true;
                    }
                    else
                    {
                        minX = Math.Min(minX, point.X);
                        minY = Math.Min(minY, point.Y);
                        maxX = Math.Max(maxX, point.X);
                        maxY = Math.Max(maxY, point.Y);
                    }
                }

                if (!hasValidPoints)
                    throw new Exception("Empty IEnumerable");

                return new Rectangle2D(minX, minY, maxX - minX, maxY - minY);
            }
            /// <summary>
            /// Попадение точки в эллипс
            /// </summary>
            public static bool EllipseContains(Vector2D center, Vector2D radius, double angleInRadians, Vector2D point)
            {
                double a = radius.X, b = radius.Y;
                Vector2D reversedRotated;
                double aDist, bDist;

                // If a semi-axis is below 1e-9 or negative, only the centre itself counts as
                // inside.
                if (a < Epsilon || b < Epsilon)
                    return (center - point).Length < Epsilon;

                reversedRotated = (point - center).Rotate(-angleInRadians);
                aDist = Vector2D.DotProduct(reversedRotated, new Vector2D(a, 0).GetNormalized());
                bDist = Vector2D.DotProduct(reversedRotated, new Vector2D(0, b).GetNormalized());

                return (aDist * aDist / a / a + bDist * bDist / b / b) <= 1;
            }

            /// <summary>
            /// Hit test of the ellipse inscribed in the rectangle (location, size); tolerance
            /// widens both semi-axes.
            /// </summary>
            public static bool EllipseContains(Vector2D location, Vector2D size, Vector2D point, double tolerance)
            {
                var radius = size.AbsComponents() / 2;
                var center = location + size / 2;
                return EllipseContains(center, radius + new Vector2D(tolerance, tolerance), 0, point);
            }

            /// <summary>
            /// True when the point lies within tolerance of the outline of the ellipse inscribed in
            /// the rectangle (location, size).
            /// </summary>
            public static bool PointOnEllipse(Vector2D location, Vector2D size, Vector2D point, double tolerance)
            {
                var radius = size.AbsComponents() / 2;
                var center = location + size / 2;
                var delta = new Vector2D(tolerance, tolerance);
                return EllipseContains(center, radius + delta, 0, point) && !EllipseContains(center, radius - delta, 0, point);
            }

            /// <summary>
            /// Вычисление точки на квадратичной кривой Безье
            /// </summary>
            public static Vector2D GetQuadraticBezierPoint(Vector2D start, Vector2D control, Vector2D end, double t)
            {
                var dt = 1 - t;
                return dt * dt * start + 2 * t * dt * control + t * t * end;
            }

            /// <summary>
            /// Вычисление точки на кубической кривой Безье
            /// </summary>
            public static Vector2D GetCubicBezierPoint(Vector2D start, Vector2D control1, Vector2D control2, Vector2D end, double t)
            {
                var dt = 1 - t;
                return dt * dt * dt * start + 3 * t * dt * dt * control1 + 3 * t * t * dt * control2 + t * t * t * end;
            }

            /// <summary>
            /// Вычисление длины квадратичной кривой Безье
            /// </summary>
            public static double GetQuadraticBezierLength(Vector2D start, Vector2D control, Vector2D end, int stepCount)
            {
                double sum = 0;
                for (int index = 0; index < stepCount; index++)
                {
                    sum += (GetQuadraticBezierPoint(start, control, end, 1.0 * index / stepCount) -
                        GetQuadraticBezierPoint(start, control, end, 1.0 * (index + 1) / stepCount)).Length;
                }
                return sum;
            }

            /// <summary>
            /// Вычисление длины кубической кривой Безье
            /// </summary>
            public static double GetCubicBezierLength(Vector2D start, Vector2D control1, Vector2D control2, Vector2D end, int stepCount)
            {
                double sum = 0;
                for (int index = 0; index < stepCount; index++)
                {
                    sum += (GetCubicBezierPoint(start, control1, control2, end, 1.0 * index / stepCount) -
                        GetCubicBezierPoint(start, control1, control2, end, 1.0 * (index + 1) / stepCount)).Length;
                }
                return sum;
            }

            /// <summary>
            /// Вычисление ограничивающего прямоугольника квадратичной кривой Безье
            /// </summary>
            public static Rectangle2D GetQuadraticBezierBoundingBox(Vector2D start, Vector2D control, Vector2D end, int stepCount = 50)
            {
                double delta = 1.0 / (stepCount + 1);
                return Rectangle2D.BuildByPoints(
                    Enumerable.Range(0, stepCount + 2).Select((index) => GetQuadraticBezierPoint(start, control, end, delta * index)).ToArray()
                    );
            }

            /// <summary>
            /// Вычисление ограничивающего прямоугольника кубической кривой Безье
            /// </summary>
            public static Rectangle2D GetCubicBezierBoundingBox(Vector2D start, Vector2D control1, Vector2D control2, Vector2D end, int stepCount = 50)
            {
                double delta = 1.0 / (stepCount + 1);
                return Rectangle2D.BuildByPoints(
                    Enumerable.Range(0, stepCount + 2).Select((index) => GetCubicBezierPoint(start, control1, control2, end, delta * index)).ToArray()
                    );
            }

            /// <summary>
            /// Вычисление параметра кубической функции Безье, соответствующего последней переданной из вне точки,
            /// лежащей на кривой
            /// </summary>
            public static double GetCubicBezierParameter(Vector2D start, Vector2D control1, Vector2D control2, Vector2D end, Vector2D point)
            {
                double result = 0, resDist = double.MaxValue;
                const double delta = 0.01;
                for (double t = 0; t <= 1; t += delta)
                {
                    var v = t * t * t * end + 3 * t * t * (1 - t) * control2 + 3 * t * (1 - t) * (1 - t) * control1 +
                            (1 - t) * (1 - t) * (1 - t) * start;

                    var d = (v - point).Length;
                    if (d < resDist)
                    {
                        resDist = d;
                        result = t;
                    }
                }
                return result;
            }

            #region NURBS
            /// <summary>
            /// Вычисление точки на NURBS кривой
            /// </summary>
            /// <param name="x"> Координаты X точек сплайна</param>
            /// <param name="y"> Координаты Y точек сплайна</param>
            public static Vector2D GetNurbsPoint(double[] x, double[] y, double[] w, double[] knots, double t)
            {
                int n = x.Length, p = knots.Length - n - 1;
                double[] r = new double[n];
                double wt = 0;
                var pc = Vector2D.Empty;
                for (int i = 0; i < n; i++)
                {
                    r[i] = CoxDeBoor(knots, i, p, t) * w[i];
                    wt += r[i];
                    pc += r[i] * new Vector2D(x[i], y[i]);
                }

                return pc / wt;
            }

            /// <summary>
            /// Cox–de Boor recursion for basis d of degree k. A zero-width knot span contributes 0
            /// in place of 0/0. Each level makes two calls, so the cost grows as 2^k.
            /// </summary>
            private static double CoxDeBoor(double[] knots, int d, int k, double t)
            {
                if (k == 0)
                {
                    // Widening by 1e-9 keeps a t equal to the last knot inside an interval. At an
                    // interior knot, both neighbouring intervals count.
                    return (knots[d] - Epsilon < t && t < knots[d + 1] + Epsilon) ? 1.0 : 0.0;
                }
                double a, b;
                if (Math.Abs(knots[d + k] - knots[d]) > Epsilon)
                    a = (t - knots[d]) / (knots[d + k] - knots[d]) * CoxDeBoor(knots, d, k - 1, t);
                else
                    a = 0;
                if (Math.Abs(knots[d + k + 1] - knots[d + 1]) > Epsilon)
                    b = (knots[d + k + 1] - t) / (knots[d + k + 1] - knots[d + 1]) * CoxDeBoor(knots, d + 1, k - 1, t);
                else
                    b = 0;
                return a + b;
            }
            #endregion
        }
        /// <summary>
        /// Квадратная матрица эквивалентная умножению с копией Vector2D в однородных координатах
        /// </summary>
        public struct AffineTransform
        {
            public double M00 { get; set; }
            public double M01 { get; set; }
            public double M02 { get; set; }
            public double M10 { get; set; }
            public double M11 { get; set; }
            public double M12 { get; set; }

            public AffineTransform(double m00, double m01, double m02, double m10, double m11, double m12) : this()
            {
                M00 = m00;
                M01 = m01;
                M02 = m02;
                M10 = m10;
                M11 = m11;
                M12 = m12;
            }

            /// <summary>
            /// The SetTo helpers overwrite all six entries and are only applied to freshly created
            /// instances.
            /// </summary>
            private void SetToTranslation(double tx, double ty)
            {
                M00 = 1; M10 = 0;
                M01 = 0; M11 = 1;
                M02 = tx; M12 = ty;
            }
            private void SetToRotation(double angle)
            {
                double sin = Math.Sin(angle);
                double cos = Math.Cos(angle);
                M00 = cos; M10 = sin;
                M01 = -sin; M11 = cos;
                M02 = 0; M12 = 0;
            }
            /// <summary>
            /// Rotation that keeps the pivot fixed. Example: angle π/2 about (1,0) gives M02 = 1
            /// and M12 = -1, and (1,0) maps back to itself.
            /// </summary>
            private void SetToRotation(double angle, double pivotX, double pivotY)
            {
                SetToRotation(angle);
                double sin = M10;
                double oneMinusCos = 1 - M00;
                M02 = pivotX * oneMinusCos + pivotY * sin;
                M12 = pivotY * oneMinusCos - pivotX * sin;
            }

            private void SetToQuadrantRotate(int numQuadrants)
            {
                // The mask maps any count, negatives included, onto 0..3, so -1 becomes 3. Exact
                // entries avoid sin/cos rounding.
                switch (numQuadrants & 0x3)
                {
                    case 0:
                        M00 = 1; M10 = 0;
                        M01 = 0; M11 = 1;
                        M02 = 0; M12 = 0;
                        break;
                    case 1:
                        M00 = 0; M10 = 1;
                        M01 = -1; M11 = 0;
                        M02 = 0; M12 = 0;
                        break;
                    case 2:
                        M00 = -1; M10 = 0;
                        M01 = 0; M11 = -1;
                        M02 = 0; M12 = 0;
                        break;
                    case 3:
                        M00 = 0; M10 = -1;
                        M01 = 1; M11 = 0;
                        M02 = 0; M12 = 0;
                        break;
                }
            }

            private void SetToScale(double sx, double sy)
            {
                M00 = sx;
                M10 = 0;
                M01 = 0;
                M11 = sy;
                M02 = 0;
                M12 = 0;
            }

            /// <summary>
            /// преобразование без эффекта
            /// </summary>
            public static AffineTransform CreateIdentity()
            {
                // new AffineTransform() is all zeros, not the identity; this method gives the
                // identity.
                return new AffineTransform(1, 0, 0, 0, 1, 0);
            }

            /// <summary>
            /// создание преобразования переноса по вектору
            /// </summary>
            public static AffineTransform CreateTranslateTransform(Vector2D delta)
            {
                AffineTransform result = new AffineTransform();
                result.SetToTranslation(delta.X, delta.Y);
                return result;
            }

            /// <summary>
            /// создание преобразования вращения против часовой стрелки  на угол подаваемый в радинах
            /// </summary>
            public static AffineTransform CreateRotateTransform(double angle)
            {
                AffineTransform result = new AffineTransform();
                result.SetToRotation(angle);
                return result;
            }

            /// <summary>
            /// создание преобразования вращения на угол подаваемый в радианах против часовой стрелки относительно точки pivot
            /// </summary>
            public static AffineTransform CreateRotateTransform(Vector2D pivot, double angle)
            {
                AffineTransform result = new AffineTransform();
                result.SetToRotation(angle, pivot.X, pivot.Y);
                return result;
            }

            /// <summary>
            /// создание матрицы поворота на числовой параметр N*pi/2 сократилось до целого выражения, для этих точек да же можно избавится от синуса и косинуса
            /// </summary>
            public static AffineTransform CreateQuadrantRotateTransform(int numQuadrants)
            {
                AffineTransform result = new AffineTransform();
                result.SetToQuadrantRotate(numQuadrants);
                return result;
            }
            /// <summary>
            /// Создание матрицы изменения масштаба
            /// </summary>
            public static AffineTransform CreateScaleTransform(Vector2D scale)
            {
                AffineTransform result = new AffineTransform();
                result.SetToScale(scale.X, scale.Y);
                return result;
            }

            /// <summary>
            /// Skew by angles in degrees, as SVG skewX and skewY: x gains tan(angleX) * y and y
            /// gains tan(angleY) * x.
            /// </summary>
            public static AffineTransform CreateSkewTransform(double angleX, double angleY)
            {
                return new AffineTransform(1, Math.Tan(GeometryUtilities.ConvertToRadians(angleX)), 0, Math.Tan(GeometryUtilities.ConvertToRadians(angleY)), 1, 0);
            }

            /// <summary>
            /// Solves for the transform that maps p1, p2, p3 onto q1, q2, q3 by Cramer's rule. An
            /// exact answer needs p points that are not collinear.
            /// </summary>
            public static AffineTransform CreateByPoints(Vector2D p1, Vector2D p2, Vector2D p3,
                              Vector2D q1, Vector2D q2, Vector2D q3)
            {
                AffineTransform transform = new AffineTransform();
                // 1. вычисляем детерминант матрицы из координат точек
                double detCorrected = MathUtilities.Det(p1.X, p1.Y, 1,
                                                    p2.X, p2.Y, 1,
                                                    p3.X, p3.Y, 1);
                // если он не ноль (то есть базис невырожденный) - можно вычислять решения
                if (Math.Abs(detCorrected) > 1e-9)
                {
                    transform.M00 = MathUtilities.Det(q1.X, p1.Y, 1,
                                                      q2.X, p2.Y, 1,
                                                      q3.X, p3.Y, 1) / detCorrected;
                    transform.M01 = MathUtilities.Det(p1.X, q1.X, 1,
                                                      p2.X, q2.X, 1,
                                                      p3.X, q3.X, 1) / detCorrected;
                    transform.M02 = MathUtilities.Det(p1.X, p1.Y, q1.X,
                                                      p2.X, p2.Y, q2.X,
                                                      p3.X, p3.Y, q3.X) / detCorrected;

                    transform.M10 = MathUtilities.Det(q1.Y, p1.Y, 1,
                                                      q2.Y, p2.Y, 1,
                                                      q3.Y, p3.Y, 1) / detCorrected;
                    transform.M11 = MathUtilities.Det(p1.X, q1.Y, 1,
                                                      p2.X, q2.Y, 1,
                                                      p3.X, q3.Y, 1) / detCorrected;
                    transform.M12 = MathUtilities.Det(p1.X, p1.Y, q1.Y,
                                                      p2.X, p2.Y, q2.Y,
                                                      p3.X, p3.Y, q3.Y) / detCorrected;
                    return transform;
                }

                // For collinear p points, the translation is fixed at (1,1) and the linear part is
                // solved from p1 and p2 alone, so p3 and q3 are ignored.
                transform.M02 = 1.0;
                transform.M12 = 1.0;
                double det = MathUtilities.Det(p1.X, p1.Y,
                                           p2.X, p2.Y);
                if (Math.Abs(det) > 1e-9)
                {
                    transform.M00 = MathUtilities.Det(q1.X - 1, p1.Y,
                                                      q2.X - 1, p2.Y) / det;
                    transform.M01 = MathUtilities.Det(p1.X, q1.X - 1,
                                                      p2.X, q2.X - 1) / det;

                    transform.M10 = MathUtilities.Det(q1.Y - 1, p1.Y,
                                                      q2.Y - 1, p2.Y) / det;
                    transform.M11 = MathUtilities.Det(p1.X, q1.Y - 1,
                                                      p2.X, q2.Y - 1) / det;
                    return transform;
                }

                // When p1 and p2 are also dependent, the second column is fixed at (1,1) and only
                // the first is solved from p1. A p1.X near zero leaves that column 0.
                transform.M01 = 1.0;
                transform.M11 = 1.0;

                transform.M00 = Math.Abs(p1.X) < 1e-9 ? 0.0 : (q1.X - 1 - p1.Y) / (p1.X);
                transform.M10 = Math.Abs(p1.X) < 1e-9 ? 0.0 : (q1.Y - 1 - p1.Y) / (p1.X);
                return transform;
            }

            /// <summary>
            /// Создание матрицы обратной к данной
            /// </summary>
            public static AffineTransform CreateInverse(AffineTransform transform)
            {
                Vector2D start = new Vector2D(0, 0);
                Vector2D end = new Vector2D(0, 1);
                Vector2D control = new Vector2D(1, 0);

                Vector2D revStart = transform.Apply(start);
                // The names end and control are crossed here, but each image is still paired with
                // its own source point below.
                Vector2D revControl = transform.Apply(end);
                Vector2D revEnd = transform.Apply(control);
                return CreateByPoints(revStart, revControl, revEnd,
                                      start, end, control);
            }

            /// <summary>
            /// создание матрицы, эквивалентной вызову этой матрицы, а затем переносу matrix.Translate(delta)
            /// </summary>
            public AffineTransform Translate(Vector2D delta)
            {
                return this * CreateTranslateTransform(delta);

            }

            /// <summary>
            /// создание матрицы эквивалентной вызову matrix.Rotate(angle); в радианах
            /// </summary>
            public AffineTransform Rotate(double angle)
            {
                return this * CreateRotateTransform(angle);

            }

            /// <summary>
            /// создание матрицы эквивалентной вызову matrix.Append(Matrix.CreateRotateTransform(angle, point)) в радианах
            /// </summary>
            public AffineTransform Rotate(Vector2D pivot, double angle)
            {
                return this * CreateRotateTransform(pivot, angle);

            }

            public AffineTransform QuadrantRotate(int numQuadrants)
            {
                return this * CreateQuadrantRotateTransform(numQuadrants);
            }

            public AffineTransform Scale(Vector2D scale)
            {
                return this * CreateScaleTransform(scale);
            }

            public AffineTransform Inverse()
            {
                return CreateInverse(this);
            }

            public bool IsIdentity()
            {
                return M00 == 1 && M01 == 0 && M02 == 0 && M10 == 0 && M11 == 1 && M12 == 0;
            }

            /// <summary>
            /// The result applies a first, then b: c.Apply(v) equals b.Apply(a.Apply(v)). So this *
            /// X in Translate, Rotate and the others appends X after this.
            /// </summary>
            public static AffineTransform Concatenate(AffineTransform a, AffineTransform b)
            {
                return new AffineTransform()
                    {
                        M00 = a.M00 * b.M00 + a.M10 * b.M01,
                        M01 = a.M01 * b.M00 + a.M11 * b.M01,
                        M02 = a.M02 * b.M00 + a.M12 * b.M01 + b.M02,
                        M10 = a.M00 * b.M10 + a.M10 * b.M11,
                        M11 = a.M01 * b.M10 + a.M11 * b.M11,
                        M12 = a.M02 * b.M10 + a.M12 * b.M11 + b.M12,
                    };
            }

            public static AffineTransform operator *(AffineTransform a, AffineTransform b)
            {
                return Concatenate(a, b);
            }
            /// <summary>
            /// преобразует вектор Vector2D по матрице matrix
            /// </summary>
            public Vector2D Apply(Vector2D vector)
            {
                return new Vector2D()
                    {
                        X = M00 * vector.X + M01 * vector.Y + M02,
                        Y = M10 * vector.X + M11 * vector.Y + M12
                    };
            }
#if WPF
            /// <summary>
            /// Автоматическое преобразование в Transform, требуется для нормального использования в Silverlight
            /// </summary>
            public static implicit operator System.Windows.Media.Transform(AffineTransform affineTransform)
            {
                return new System.Windows.Media.MatrixTransform()
                         {
                             Matrix = new System.Windows.Media.Matrix(
                                 affineTransform.M00, affineTransform.M10,
                                 affineTransform.M01, affineTransform.M11,
                                 affineTransform.M02, affineTransform.M12)
                         };
            }
#endif
            /// <summary>
            /// вычисление детерминанта
            /// </summary>
            public double Det()
            {
                return MathUtilities.Det(M00, M01, M02,
                                         M10, M11, M12,
                                         0, 0, 1);
            }
            /// <summary>
            /// проверка на невырожденность
            /// </summary>
            public bool IsDegenerate()
            {
                // True when the determinant is within 1e-9 of zero, meaning the transform
                // collapses the plane and has no inverse.
                return Math.Abs(Det()) < 1e-9;
            }
        }
}
