/*
 * Builds drawing geometry from a Visio geometry section by acting as the callback target for its
 * segments. GetGeometry creates a builder, copies the section flags, lets each segment call the
 * matching method, then flushes the last figure. The builder shares three pieces of state: one
 * open path, the group of finished figures, and lastPoint. lastPoint stays in unconverted Visio
 * units because ArcTo, EllipticalArcTo and NurbsTo compute from it. Points pass through
 * PointConvert, sizes through SizeConvert, and the Rel methods first multiply by the shape width
 * and height.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio
{
	/// <summary>
	/// Turns Visio geometry rows into DrawingPathGeometry, one per figure, grouped when a section
	/// holds several; coordinates are in shape-local units with Y pointing up.
	/// </summary>
	public class VisioGeometryBuilder : IVisioGeometryBuilder
	{
		/// <summary>
		/// InfiniteLine extends the segment this many times its length beyond each end point.
		/// </summary>
		public const double InfiniteLineFactor = 100;
		/// <summary>
		/// NurbsTo takes PointCount times this many samples along the curve.
		/// </summary>
		public const int PointAmountPerNurbsSegment = 4;

		private DrawingPathGeometry path;
		private readonly DrawingGeometryGroup figures = new DrawingGeometryGroup();
		private Vector2D lastPoint;
		private bool noFill;
		private bool noLine;
		private bool noShow;
		private bool noSnap;
		private readonly IVisioConverter converter;

	    /// <summary>
	    /// Protected, so builders come from GetGeometry; calling RecreatePath here means path is
	    /// never null.
	    /// </summary>
	    protected VisioGeometryBuilder(IVisioConverter converter, double shapeWidth, double shapeHeight)
		{
			this.converter = converter;
			ShapeWidth = shapeWidth;
			ShapeHeight = shapeHeight;
			RecreatePath();
		}

		public static DrawingGeometry GetGeometry(VisioGeometry geometry, IVisioConverter converter, double shapeWidth, double shapeHeight)
		{
			var builder = new VisioGeometryBuilder(converter, shapeWidth, shapeHeight)
			{
				noFill = geometry.NoFill,
				noLine = geometry.NoLine,
				noShow = geometry.NoShow,
				noSnap = geometry.NoSnap
			};
			foreach (var segment in geometry.Segments)
			{
				segment.Build(builder);
			}
			var last = builder.Flush();
			// No figure reached the group, so the single one is returned alone, or null if hidden
			// or empty; e.g. MoveTo, LineTo, MoveTo, LineTo stores the first figure at the second
			// MoveTo and the final flush returns the second, giving a group of two.
			if (builder.figures.SubGeometrys.Count == 0)
			{
				return last;
			}
			if (last != null)
			{
				builder.figures.Add(last);
			}
			return builder.figures;
		}
		private DrawingPathGeometry Flush()
		{
			DrawingPathGeometry result = null;
			// A hidden section or a segment-less path yields null; a fresh path is started either
			// way so later segments never extend a returned figure.
			if (!noShow && path.Segments.Count > 0)
			{
				if (noFill)
				{
					path.IsFilled = false;
				}
				result = path;
			}
			RecreatePath();
			return result;
		}

		protected void RecreatePath()
		{
			path = new DrawingPathGeometry { IsClosed = false };
		}

		public void MoveTo(double x, double y)
		{
			// Every MoveTo ends the current figure, so each figure after a MoveTo becomes a
			// separate path; GetGeometry returns them all as a group.
			var figure = Flush();
			if (figure != null)
			{
				figures.Add(figure);
			}
			path.StartPoint = PointConvert(new Vector2D(x, y));
			lastPoint = new Vector2D(x, y);
		}
		public void RelMoveTo(double x, double y)
		{
			var v = RelTransform(x, y);
			MoveTo(v.X, v.Y);
		}

		public void InfiniteLine(double x, double y, double a, double b)
		{
			var a1 = new Vector2D(x, y);
			var a2 = new Vector2D(a, b);
			// E.g. a1 (0,0) and a2 (1,0) give p1 (-99,0) and p2 (100,0).
			var p1 = a2 + (a1 - a2) * InfiniteLineFactor;
			var p2 = a1 + (a2 - a1) * InfiniteLineFactor;
			path.Segments.AddRange(DrawingContextTranslatorUtils.ConvertLineToPath(p1, p2).Segments);
		}

		public void Ellipse(double x, double y, double a, double b, double c, double d)
		{
			var x1Square = (a - x) * (a - x);
			var y1Square = (b - y) * (b - y);
			var x2Square = (c - x) * (c - x);
			var y2Square = (d - y) * (d - y);
			// Solves X²/hw² + Y²/hh² = 1 for the offsets of (a,b) and (c,d) from the centre (x,y);
			// e.g. offsets (2,0) and (0,1) give hw 2 and hh 1, while equal squared offsets on one
			// axis make a denominator zero.
			var hw = Math.Sqrt((y2Square * x1Square - x2Square * y1Square) / (y2Square - y1Square));
			var hh = Math.Sqrt((x2Square * y1Square - y2Square * x1Square) / (x2Square - x1Square));
			// The origin is the box's top-left corner once Y is flipped, so it is the point
			// (x - hw, y + hh) through PointConvert.
			var origin = PointConvert(new Vector2D(x - hw, y + hh));
			var width = SizeConvert(new Vector2D(2*hw, 2*hh));
			// The ellipse is a figure of its own, begun at its leftmost point, where its first arc
			// starts.
			MoveTo(x - hw, y);
			path.Segments.AddRange(DrawingContextTranslatorUtils.ConvertEllipseToPath(origin, width).Segments);
		}

		public void LineTo(double x, double y)
		{
			path.AddLine(PointConvert(new Vector2D(x, y)));
			lastPoint = new Vector2D(x, y);
		}

		public void ArcTo(double x, double y, double a)
		{
			var A = lastPoint;
			var B = new Vector2D(x, y);
			var lineLength = (A - B).Length;

			// The sign is read before a is made positive: negative means Clockwise, otherwise
			// Counterclockwise.
			var sweepDir = Math.Sign(a) < 0 ? DrawingSweepDirection.Clockwise : DrawingSweepDirection.Counterclockwise;

			//математическая магия
			a = Math.Abs(a);
			// A zero bow is a straight segment, which also keeps the formula below from dividing
			// by zero.
			if (a == 0)
			{
				LineTo(x, y);
				return;
			}
			// The value named diameter is a/2 + L²/(8a), the radius of the circle through both
			// ends whose arc bulges a from the chord; e.g. chord 2 and bow 1 give 1, a half
			// circle, and the large-arc flag is set only when the bow exceeds it.
			var diameter = (a / 2) + (lineLength*lineLength / 8 / a);

			path.AddArc(SizeConvert(new Vector2D(diameter, diameter)), 0, a > diameter, sweepDir, PointConvert(B));

			lastPoint = B;
		}

		public void EllipticalArcTo(double x, double y, double a, double b, double c, double d)
		{
			//A - lastPoint
			//B - controlPoint
			//C - pointXY

			var angle = c;
			var radAngle = GeometryUtilities.ConvertToRadians(angle);

			Vector2D A = lastPoint;
			Vector2D B = new Vector2D(a, b);
			Vector2D C = new Vector2D(x, y);
			// Rotating by -angle and dividing X by d turns the ellipse into a circle, whose centre
			// D is where the perpendicular bisectors of AB and BC cross.
			A = A.Rotate(-angle);
			B = B.Rotate(-angle);
			C = C.Rotate(-angle);
			A.X /= d;
			B.X /= d;
			C.X /= d;

			Line2D AB = new Line2D(A, B);
			Line2D BC = new Line2D(B, C);

			Line2D perpAB = Line2D.BuildPerpendicularLine(AB, (A + B) / 2);
			Line2D perpBC = Line2D.BuildPerpendicularLine(BC, (B + C) / 2);

			Vector2D D = Line2D.Cross(perpAB, perpBC);

			var r = (A - D).Length;

			var size = new Vector2D(r * d, r);

			DrawingSweepDirection sweepDir = GeometryUtilities.GetAngleOrientation(A, B, C) < 0
				? DrawingSweepDirection.Clockwise
				: DrawingSweepDirection.Counterclockwise;

			Line2D testLine = new Line2D(A, C);
			// If the through-point B lies on the same side of chord AC as the centre D, the arc
			// spans the larger part of the ellipse.
			bool isLargeArc = testLine.GetSign(B) == testLine.GetSign(D);
			// The end point is converted from the original x,y, not from the rotated C.
			path.AddArc(SizeConvert(size), radAngle, isLargeArc, sweepDir, PointConvert(new Vector2D(x, y)));
			lastPoint = new Vector2D(x, y);
		}

		public void PolylineTo(double x, double y, string a)
		{
			var arr = ArrayParse(a);
			// The string holds the x and y type flags (0 means a fraction of the shape size), then
			// x,y pairs; an odd trailing value is ignored, and (x,y) is always the last point.
			for (var i = 2; i < arr.Length - 1; i += 2)
			{
				// E.g. arr [0, 1, 0.5, 2] adds one point at x 0.5·ShapeWidth (flag 0) and y 2
				// (flag 1, absolute), then the final (x,y).
				LineTo(arr[0] == 0 ? arr[i] * ShapeWidth : arr[i], arr[1] == 0 ? arr[i + 1] * ShapeHeight : arr[i + 1]);
			}
			LineTo(x, y);
		}

		public void SplineStart(double x, double y, double a, double b, double c, double d)
		{
		}
		public void SplineKnot(double x, double y, double a)
		{
		}

		public void NurbsTo(double x, double y, double a, double b, double c, double d, string e)
		{
			// The curve starts at lastPoint, so an earlier MoveTo or segment must have set it.
			var nurbs = new VisioNurbsCurve(lastPoint.X, lastPoint.Y, ShapeWidth, ShapeHeight, x, y, a, b, c, d, e);
			
			// E.g. PointCount 3 gives 12 samples at parameters 0, 1/11, … 1, so both ends are
			// included.
			var len = nurbs.PointCount * PointAmountPerNurbsSegment;
			var points = new Vector2D[len];
			for (var i = 0; i < len; i++)
			{
				points[i] = PointConvert(nurbs.GetPoint(1d / (len - 1) * i));
			}
			path.Segments.AddRange(DrawingUtilities.BuildSplineCrossPoints(points, 1).Segments);
			lastPoint = new Vector2D(x, y);
		}

		#region rel

		public void RelLineTo(double x, double y)
		{
			var v = RelTransform(x, y);
			LineTo(v.X, v.Y);
		}

		public void RelQuadBezTo(double x, double y, double a, double b)
		{
			// (a,b) is the control point and (x,y) the end, both as fractions of the shape size.
			var v1 = RelTransform(a, b);
			var v2 = RelTransform(x, y);
			path.AddQuadraticBezier(PointConvert(v1), PointConvert(v2));
			lastPoint = v2;
		}

		public void RelCubBezTo(double x, double y, double a, double b, double c, double d)
		{
			var v1 = RelTransform(a, b);
			var v2 = RelTransform(c, d);
			var v3 = RelTransform(x, y);
			path.AddCubicBezier(PointConvert(v1), PointConvert(v2), PointConvert(v3));
			lastPoint = v3;
		}

		public void RelEllipticalArcTo(double x, double y, double a, double b, double c, double d)
		{
			// Only the end and control points are scaled; c and d pass through unchanged.
			var v1 = RelTransform(x, y);
			var v2 = RelTransform(a, b);
			EllipticalArcTo(v1.X, v1.Y, v2.X, v2.Y, c, d);
		}
		#endregion

		private double ShapeWidth { get; set; }
		private double ShapeHeight { get; set; }
		private Vector2D PointConvert(Vector2D vector)
		{
			// Flips Y against the shape height before scaling, e.g. with ShapeHeight 4 the point
			// (1,1) becomes (1,3).
			return converter.ConvertVector(new Vector2D(vector.X, ShapeHeight - vector.Y));
		}
		private Vector2D RelTransform(double x, double y)
		{
			return RelTransform(new Vector2D(x, y));
		}
		private Vector2D RelTransform(Vector2D vector)
		{
			// E.g. (0.5, 1) on a 2 by 4 shape gives (1, 4).
			return new Vector2D(vector.X * ShapeWidth, vector.Y * ShapeHeight);
		}
		private Vector2D SizeConvert(Vector2D vector)
		{
			return converter.ConvertVector(vector);
		}

		public static double[] ArrayParse(string array)
		{
			// Takes the comma-separated numbers between the first "(" and the first ")", without
			// spaces, parsed with VisioUtils.CultureInfo; e.g. "(0, 1, 2.5, 3)" gives [0, 1, 2.5,
			// 3].
			var opIdx = array.IndexOf("(") + 1;
			var clIdx = array.IndexOf(")") - 1;
			var sArr = array.Substring(opIdx, clIdx - opIdx + 1).Replace(" ", "").Split(',');
			var darr = new double[sArr.Length];
			for (var i = 0; i < darr.Length; i++)
			{
				darr[i] = double.Parse(sArr[i], VisioUtils.CultureInfo);
			}
			return darr;
		}
	}
}
