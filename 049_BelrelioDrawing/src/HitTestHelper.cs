/*
 * Tests whether cubic Bézier paths touch a rectangle. Each crossing test moves the curve so that
 * one rectangle edge, or a ray, lies on the y axis from 0 up. The problem then becomes solving
 * x(t) = 0 in closed form, keeping the roots whose y falls on that edge. An open path hits if a
 * segment starts inside the rectangle or crosses one of its edges. A closed path also hits when a
 * ray from the rectangle's center crosses it an odd number of times, meaning the rectangle lies
 * inside it. HitContainer subclasses wrap either a bounding-box overlap or a geometry test with a
 * transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Belrelio.Drawing
{
	public static class CubicBezierHelper
	{
		/// <summary>
		/// Tolerance shared by all the comparisons below.
		/// </summary>
		private const double Eps = 1e-9;
		public delegate TOutput Converter<in TInput, out TOutput>(TInput input);

		/// <summary>
		/// Maps each element in order into a new list.
		/// </summary>
		public static List<TOutput> ConvertAll<T, TOutput>(this List<T> list, Converter<T, TOutput> converter)
		{
			var result = new List<TOutput>();
			foreach (var elem in list)
			{
				result.Add(converter(elem));
			}
			return result;
		}

		public static bool IsCrossRectangleAndPath(Rectangle2D rectangle, HitTestHelper.DrawingBezierPathGeometry path)
		{
            if (!path.IsClosed)
            {
	            // An open path needs a crossing with the rectangle; being enclosed does not count.
	            return IsCrossRectangleAndUnclosedPath(rectangle, path);
            }

            return IsCrossWithClosedPath(rectangle, path);
        }

        private static bool IsCrossRectangleAndUnclosedPath(Rectangle2D rectangle, HitTestHelper.DrawingBezierPathGeometry path)
		{
			Vector2D start = path.StartPoint;
			foreach (DrawingCubicBezierSegment segment in path.Segments)
			{
				if (IsCrossRectangleAndSegment(rectangle, start, segment))
				{
					return true;
				}
				start = segment.EndPoint;
			}
			return false;
		}

        /// <summary>
        /// First checks edge crossings on the completed path, then runs a parity test so that a
        /// rectangle lying wholly inside the shape also counts as a hit.
        /// </summary>
        private static bool IsCrossWithClosedPath(Rectangle2D rectangle, HitTestHelper.DrawingBezierPathGeometry path)
		{
			path = path.Clone();
			path.MakeComplete();
			if (IsCrossRectangleAndUnclosedPath(rectangle, path))
			{
				return true;
			}
			HitTestHelper.DrawingBezierPathGeometry nondegPath = ConvertGeometryToNondegenerateForCrossing(rectangle.Center, path);
			// The rectangle's center coincides with a path end point, which the parity test cannot
			// decide; that is treated as a hit.
			if (nondegPath == null)
			{
				return true;
			}
			int flagCount = 0;
			Vector2D start = nondegPath.StartPoint;
			Vector2D startPoint = Vector2D.Empty;
			// A horizontal ray from the origin of the rotated path out to a very large x; the path
			// was rotated so the ray runs through the widest gap between end points.
			Vector2D endPoint = new Vector2D(8.988465674311579E+307, 0.0);
			foreach (DrawingCubicBezierSegment segment in nondegPath.Segments)
			{
				var res = CrossCubuicBezierAndSegm(start, segment.ControlPoint1, segment.ControlPoint2, segment.EndPoint, startPoint, endPoint);
				// Null means the curve lies along the ray's line, so the crossings cannot be
				// counted; that is treated as a hit.
				if (res == null)
				{
					return true;
				}
				flagCount += res.Count;
				start = HitTestHelper.EndPointCollector.GetEndPoint(segment);
			}
			// An odd number of crossings means the center is inside the closed path.
			return flagCount % 2 == 1;
		}

        /// <summary>
        /// Measures the angle of every path end point around origin, finds the widest angular gap
        /// and rotates the path so the middle of that gap points along angle 0. Example: points at
        /// 0, π/2 and π give gaps π/2, π/2 and π, so rotationRad is 3π/2. Returns null when a point
        /// is within Eps of origin.
        /// </summary>
        private static HitTestHelper.DrawingBezierPathGeometry ConvertGeometryToNondegenerateForCrossing(Vector2D origin, HitTestHelper.DrawingBezierPathGeometry path)
		{
			List<Vector2D> pathPoints = HitTestHelper.EndPointCollector.GetEndPoints(path.ToPathGeometry());
			List<double> angles = new List<double>();
			foreach (Vector2D point in pathPoints)
			{
				Vector2D v = point - origin;
				if (v.Length < Eps)
				{
					return null;
				}
				angles.Add(v.Angle);
			}
			angles.Sort();
			// Repeats the smallest angle plus 2π so the gap that wraps around past 2π is also
			// considered.
			angles.Add(angles[0] + 2 * Math.PI);
			double maxRad = 0.0;
			double rotationRad = 0.0;
			for (int i = 0; i < angles.Count - 1; i++)
			{
				double pos1Angle = angles[i];
				double pos2Angle = angles[i + 1];
				double between = pos2Angle - pos1Angle;
				if (between > maxRad)
				{
					maxRad = between;
					rotationRad = (pos1Angle + pos2Angle) / 2.0;
				}
			}
			AffineTransform rotation = AffineTransform.CreateRotateTransform(origin, -rotationRad) * AffineTransform.CreateTranslateTransform(-origin);
			return path.Apply(rotation);
		}

        public static bool IsCrossRectangleAndSegment(Rectangle2D rectangle, Vector2D start, DrawingCubicBezierSegment segment)
        {
	        Vector2D controlPoint1 = segment.ControlPoint1;
	        Vector2D controlPoint2 = segment.ControlPoint2;
	        Vector2D endPoint = segment.EndPoint;
	        // The start point lying inside the rectangle, or the curve crossing any of the four
	        // edges, counts as a hit.
	        return ContainsPoint(rectangle, start) || IsCrossCubuicBezierAndSegm(start, controlPoint1, controlPoint2, endPoint, rectangle.TopLeft, rectangle.TopRight) || IsCrossCubuicBezierAndSegm(start, controlPoint1, controlPoint2, endPoint, rectangle.BottomLeft, rectangle.BottomRight) || IsCrossCubuicBezierAndSegm(start, controlPoint1, controlPoint2, endPoint, rectangle.TopLeft, rectangle.BottomLeft) || IsCrossCubuicBezierAndSegm(start, controlPoint1, controlPoint2, endPoint, rectangle.TopRight, rectangle.BottomRight);
        }

		/// <summary>
		/// Same test with the end point before the control points in the parameter list.
		/// </summary>
		public static bool IsCrossRectangleAndSegment(Rectangle2D rectangle, Vector2D start, Vector2D end, Vector2D cp1, Vector2D cp2)
		{
			return ContainsPoint(rectangle, start) || IsCrossCubuicBezierAndSegm(start, cp1, cp2, end, rectangle.TopLeft, rectangle.TopRight) || IsCrossCubuicBezierAndSegm(start, cp1, cp2, end, rectangle.BottomLeft, rectangle.BottomRight) || IsCrossCubuicBezierAndSegm(start, cp1, cp2, end, rectangle.TopLeft, rectangle.BottomLeft) || IsCrossCubuicBezierAndSegm(start, cp1, cp2, end, rectangle.TopRight, rectangle.BottomRight);
		}

		private static bool ContainsPoint(Rectangle2D rectangle, Vector2D point)
		{
			// Inclusive within Eps and assumes Top is not greater than Bottom.
			return IsInInterval(point.X, rectangle.Left, rectangle.Right) && IsInInterval(point.Y, rectangle.Top, rectangle.Bottom);
		}

		public static bool IsCrossCubuicBezierAndSegm(Vector2D start, Vector2D cp1, Vector2D cp2, Vector2D end, Vector2D p1, Vector2D p2)
		{
			List<Vector2D> res = CrossCubuicBezierAndSegm(start, cp1, cp2, end, p1, p2);
			// A null result, meaning the curve runs along the edge's line, counts as crossing.
			return res == null || res.Count > 0;
		}

		public static List<Vector2D> CrossCubuicBezierAndSegm(Vector2D start, Vector2D cp1, Vector2D cp2, Vector2D end, Vector2D p1, Vector2D p2)
		{
			// Transforms so that p1→p2 lies at x = 0, y from 0 to its length, as the call below
			// expects. If p1 and p2 coincide, only the translation is used and the range is [0,0].
			AffineTransform rotation = ((p1 - p2).Length > Eps) ? (AffineTransform.CreateRotateTransform(p1, Math.PI / 2 - (p2 - p1).Angle) * AffineTransform.CreateTranslateTransform(-p1)) : AffineTransform.CreateTranslateTransform(-p1);

			start = rotation.Apply(start);
			cp1 = rotation.Apply(cp1);
			cp2 = rotation.Apply(cp2);
			end = rotation.Apply(end);
			AffineTransform unrotation = rotation.Inverse();

			List<Vector2D> res = CrossCubuicBezierAndVertSegm(start.X, cp1.X, cp2.X, end.X, 0.0, start.Y, cp1.Y, cp2.Y, end.Y, 0.0, (p2 - p1).Length);
			if (res == null)
			{
				return null;
			}
			// Maps the intersection points back to the caller's coordinates.
			return res.ConvertAll<Vector2D>(new System.Converter<Vector2D, Vector2D>(unrotation.Apply));
		}

        /// <summary>
        /// Returns the curve points where x equals xDesired and y lies in [yLeft, yRight]. Returns
        /// null only when the solver finds the curve's x constant at a value other than xDesired.
        /// </summary>
        public static List<Vector2D> CrossCubuicBezierAndVertSegm(double x0, double x1, double x2, double x3,
			double xDesired, double y0, double y1, double y2, double y3, double yLeft, double yRight)
        {
	        List<double> xRs = SolveCubicBezierEquation(x0, x1, x2, x3, xDesired);
	        if (xRs == null)
	        {
		        if (Math.Abs(x0 - xDesired) < Eps)
		        {
			        // The curve's x is constantly xDesired, so the whole curve lies on the line;
			        // sample t = 0, 0.1, …, 1 instead.
			        xRs = new List<double>
			        {
				        0.0,
				        0.1,
				        0.2,
				        0.3,
				        0.4,
				        0.5,
				        0.6,
				        0.7,
				        0.8,
				        0.9,
				        1.0
			        };
		        }
		        else
		        {
			        return null;
		        }
	        }
	        
	        xRs = xRs.Where(t => IsInInterval(GetPoint(y0, y1, y2, y3, t), yLeft, yRight)).ToList();

	        return xRs.ConvertAll(t =>
		        GetPoint(new Vector2D(x0, y0), new Vector2D(x1, y1), new Vector2D(x2, y2), new Vector2D(x3, y3), t));
        }

        /// <summary>
        /// Evaluates the cubic at t, one coordinate at a time.
        /// </summary>
        public static Vector2D GetPoint(Vector2D start, Vector2D cp1, Vector2D cp2, Vector2D end, double t)
        {
	        return new Vector2D(GetPoint(start.X, cp1.X, cp2.X, end.X, t), GetPoint(start.Y, cp1.Y, cp2.Y, end.Y, t));
        }

        public static double GetPoint(double k0, double k1, double k2, double k3, double t)
        {
	        // Bernstein form; e.g. coefficients 0, 0, 1, 1 at t = 0.5 give 0.375 + 0.125 = 0.5.
	        return k0 * (1.0 - t) * (1.0 - t) * (1.0 - t) + k1 * 3.0 * t * (1.0 - t) * (1.0 - t) + k2 * 3.0 * t * t * (1.0 - t) + k3 * t * t * t;
        }

        /// <summary>
        /// Rewrites the Bernstein coordinate as a·t³ + b·t² + c·t + d minus value and returns its
        /// real roots in [0,1]. It falls back to the quadratic, then the linear case when leading
        /// terms are within Eps of zero. A nonzero constant gives an empty list; an all-zero
        /// polynomial gives null, since every t solves it. Example: 0, 1/3, 2/3, 1 with value 0.25
        /// gives a = b = 0, c = 1, root t = 0.25.
        /// </summary>
        public static List<double> SolveCubicBezierEquation(double k0, double k1, double k2, double k3, double value)
		{
			double a = -k0 + 3.0 * k1 - 3.0 * k2 + k3;
			double b = 3.0 * k0 - 6.0 * k1 + 3.0 * k2;
			double c = -3.0 * k0 + 3.0 * k1;
			double d = k0 - value;
			if (!IsZero(a))
			{
				// Cardano: substituting t = x − b/(3a) gives x³ + p·x + q = 0 with discriminant D.
				double p = (3.0 * a * c - b * b) / (3.0 * a * a);
				double q = (2.0 * b * b * b - 9.0 * a * b * c + 27.0 * a * a * d) / (27.0 * a * a * a);
				double D = p * p * p / 27.0 + q * q / 4.0;
				Complex cD = new Complex(D, 0.0);
				Complex dQ = new Complex(q, 0.0);
				Complex dP = new Complex(p, 0.0);
				Complex dD1 = Complex.Sqrt(cD);
				// Complex arithmetic lets one cube-root formula cover both positive and negative
				// D; a root is treated as real when its imaginary part is within Eps of zero.
				Complex dU = Complex.Pow(-dQ / 2.0 + dD1, 0.3333333333333333);
				Complex dV = -dP / 3.0 / dU;
				double y = b / (3.0 * a);
				Complex dX = dU + dV - y;
				Complex dX2 = -(dU + dV) / 2.0 + Complex.ImaginaryOne * (dU - dV) / 2.0 * Math.Sqrt(3.0) - y;
				Complex dX3 = -(dU + dV) / 2.0 - Complex.ImaginaryOne * (dU - dV) / 2.0 * Math.Sqrt(3.0) - y;
				List<double> result = new List<double>();
				if (IsZero(dX.Imaginary) && IsInInterval(dX.Real, 0.0, 1.0))
				{
					result.Add(dX.Real);
				}
				if (IsZero(dX2.Imaginary) && IsInInterval(dX2.Real, 0.0, 1.0))
				{
					result.Add(dX2.Real);
				}
				if (IsZero(dX3.Imaginary) && IsInInterval(dX3.Real, 0.0, 1.0))
				{
					result.Add(dX3.Real);
				}
				return result;
			}
			if (!IsZero(b))
			{
				a = b;
				b = c;
				c = d;
				double d2 = b * b - 4.0 * a * c;
				List<double> result2 = new List<double>();
				if (IsMoreEq(d2, 0.0))
				{
					double dSqrt2 = Math.Sqrt(Math.Abs(d2));
					double x3 = (-b - dSqrt2) / (2.0 * a);
					double x4 = (-b + dSqrt2) / (2.0 * a);
					if (IsInInterval(x3, 0.0, 1.0))
					{
						result2.Add(x3);
					}
					// A double root is reported once.
					if (IsInInterval(x4, 0.0, 1.0) && !IsEq(x3, x4))
					{
						result2.Add(x4);
					}
				}
				return result2;
			}
			if (!IsZero(c))
			{
				a = c;
				b = d;
				double x5 = -b / a;
				List<double> result3 = new List<double>();
				if (IsInInterval(x5, 0.0, 1.0))
				{
					result3.Add(x5);
				}
				return result3;
			}
			if (!IsZero(d))
			{
				return new List<double>();
			}
			return null;
		}

        /// <summary>
        /// Inclusive at both ends, widened by Eps.
        /// </summary>
        private static bool IsInInterval(double value, double left, double right)
        {
	        return IsLessEq(left, value) && IsLessEq(value, right);
        }

        private static bool IsMore(double value1, double value2)
        {
	        return value1 - Eps > value2;
        }

        private static bool IsMoreEq(double value1, double value2)
        {
	        // Greater than or equal, within Eps.
	        return value1 + Eps > value2;
        }

        private static bool IsLess(double value1, double value2)
        {
	        return value2 - Eps > value1;
        }

        private static bool IsLessEq(double value1, double value2)
        {
	        // Less than or equal, within Eps.
	        return value2 + Eps > value1;
        }

        private static bool IsEq(double value1, double value2)
        {
	        return Math.Abs(value1 - value2) < Eps;
        }

        private static bool IsZero(double value)
        {
	        return Math.Abs(value) < Eps;
        }
	}

	/// <summary>
	/// Something that can report whether it touches a rectangle.
	/// </summary>
	public abstract class HitContainer
	{
		public abstract bool HitTest(Rectangle2D rectangle);
	}

	public class HitBoundingBox : HitContainer
	{
		public Rectangle2D BoundingBox
		{
			get;
			set;
		}

		public HitBoundingBox(Rectangle2D boundingBox)
		{
			BoundingBox = boundingBox;
		}

		public override bool HitTest(Rectangle2D rectangle)
		{
			// A hit is any non-empty overlap with the stored box.
			return (rectangle & BoundingBox) != Rectangle2D.Empty;
		}
	}

	public class GeometryHitContainer : HitContainer
	{
		public AffineTransform Transform
		{
			get;
			set;
		}

		public DrawingGeometry Geometry
		{
			get;
			private set;
		}

		public GeometryHitContainer(DrawingGeometry geometry, AffineTransform transform)
		{
			this.Geometry = geometry;
			this.Transform = transform;
		}

		public override bool HitTest(Rectangle2D rectangle)
		{
			// Passes the transform along so the geometry is tested where it is drawn, not in its
			// own coordinates.
			return HitTestHelper.HitGeometryTester.HitTest(rectangle, this.Geometry, Transform);
		}
	}
}
