/*
 * Draws shapes in a hand-drawn style. Each shape is turned into a path, and every path segment is
 * replaced by a chain of short lines whose vertices are randomly displaced; the result goes to the
 * inner context. A small seeded generator makes the displacement, and it is reseeded before each
 * segment, so a segment's jitter depends only on its seed value. Two nested visitors do the
 * mapping: one dispatches on geometry kind, the other on segment kind and threads each segment's
 * end point to the next. Text passes through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
	public class SketchDrawingContextTranslator: DrawingContextTranslator
	{
		/// <summary>
		/// Generator state. SetRandomSeed resets it, and each NextDouble call advances randomSeed.
		/// </summary>
		private int randomA;
		private int randomB;

		private int randomSeed;
		private int randomMod;

		public SketchDrawingContextTranslator()
		{
			SegmentLength = 10;
			SegmentVariance = 0.6;
			SegmentOffset = 0.3;
		}

		/// <summary>
		/// Resets the generator. Called at the start of every segment mapping, so the offsets do
		/// not depend on anything drawn earlier.
		/// </summary>
		private void SetRandomSeed(int seed)
		{
			randomSeed = seed;
			randomA = 99997;
			randomB = 37;
			randomMod = 306783353;
		}

		private double NextDouble()
		{
			// Computes |a*seed + b| mod m. Dividing by m gives a value in [0, 1).
			randomSeed = (Math.Abs(randomA * randomSeed + randomB)) % randomMod;
			return (randomSeed * 1.0 / randomMod);
		}

		private double NextDouble(double minValue, double maxValue)
		{
			// Maps the [0, 1) draw linearly onto [minValue, maxValue).
			return (minValue + (NextDouble() * (maxValue - minValue)));
		}

		/// <summary>
		/// Target spacing between wiggle points. GetPointCount divides path length by it.
		/// </summary>
		public double SegmentLength
		{
			get;
			set;
		}

		/// <summary>
		/// Scales both the random step-length spread in GetWiggles and the ±2 coordinate jitter in
		/// GetWiggle.
		/// </summary>
		public double SegmentVariance
		{
			get;
			set;
		}

		/// <summary>
		/// Scales the sideways push in CreateOrthoVector, as a fraction of the step length.
		/// </summary>
		public double SegmentOffset
		{
			get
			;
			set;
		}

		protected Vector2D CreateOrthoVector(Vector2D dir, Vector2D point)
		{
			// (dir.Y, -dir.X) is dir turned a quarter turn. With the default offset of 0.3 and a
			// 10-unit step, the point moves at most 0.5*0.3*10 = 1.5 units off the line.
			return point + new Vector2D(dir.Y, -dir.X) * NextDouble(-0.5, 0.5) * SegmentOffset;
		}

		protected int GetPointCount(double length)
		{
			// Math.Round rounds halves to even. A length of 25 gives round(2.5) = 2, plus 1, so 3
			// points; a length of 0 gives 1.
			return (int)Math.Round(length / SegmentLength) + 1;
		}

		/// <summary>
		/// Walks from start toward end in randomly sized steps and displaces each interior vertex
		/// sideways. The result always begins at start and ends exactly at end. For a length of 25,
		/// pointCount is 3, so the nominal step is about 8.33 units.
		/// </summary>
		protected Vector2D[] GetWiggles(Vector2D start, Vector2D end)
		{
			var deltaVector = end - start;
			var length = deltaVector.Length;
			var pointCount = GetPointCount(deltaVector.Length);
			var dir = deltaVector / pointCount;
			var dirLen = dir.Length;
			if (pointCount <= 0)
				return new Vector2D[] { start, end };
			var pList = new List<Vector2D> { start };
			var point = start;
			var totalLength = 0.0;
			for (var i = 1; i < pointCount; i++)
			{
				// With the default variance of 0.6, each step is 0.4 to 1.6 nominal steps long.
				// The walk can therefore stop early or use all pointCount - 1 steps.
				var len = 1.0 + NextDouble(-1, 1) * SegmentVariance;
				totalLength += len;
				point += (dir * len);
				var q = CreateOrthoVector(dir, point);
				// The walk point moves along the straight line and only its displaced copy q is
				// stored, so offsets don't add up. Any point that would overshoot the length is
				// dropped.
				if (totalLength * dirLen > length)
					break;
				pList.Add(q);
			}
			pList.Add(end);
			return pList.ToArray();
		}

		protected Vector2D GetWiggle(Vector2D point)
		{
			// Displaces each coordinate independently by up to ±2 × SegmentVariance, which is ±1.2
			// with the defaults.
			return new Vector2D(point.X + NextDouble(-2, 2) * SegmentVariance, point.Y + NextDouble(-2, 2) * SegmentVariance);
		}

		protected DrawingPathGeometry MapPathGeometry(DrawingPathGeometry pathGeometry)
		{
			// Keeps the start point and the closed and filled flags, and replaces only the
			// segments.
			var mapGeometry = new DrawingPathGeometry(pathGeometry.StartPoint, pathGeometry.IsClosed, pathGeometry.IsFilled);
			var lastPoint = pathGeometry.StartPoint;
			foreach (var segment in pathGeometry.Segments)
			{
				// A segment stores only its end point, so the previous segment's end is passed in
				// as its start.
				var t = DrawingSegmentMapper.Map(this, lastPoint, segment);
				lastPoint = t.Item1;
				foreach (var line in t.Item2)
					mapGeometry.Add(line);
			}
			return mapGeometry;
		}

		protected void DrawMapPathGeometry(IDrawingContext innerDrawingContext, DrawingPathGeometry pathGeometry, FillPattern fill, Pen pen)
		{
			base.DrawGeometry(innerDrawingContext, MapPathGeometry(pathGeometry), fill, pen);
		}

		protected Font MapFont(Font font)
		{
			return font;
		}

		public override void DrawRectangle(IDrawingContext innerDrawingContext, Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
		{
			// Rectangles, lines and ellipses are converted to paths first, so they get the same
			// per-segment wiggle.
			DrawMapPathGeometry(innerDrawingContext, DrawingContextTranslatorUtils.ConvertRectangleToPath(location, size, cornerRadius), fill, pen);
		}

		public override void DrawLine(IDrawingContext innerDrawingContext, Vector2D startPoint, Vector2D endPoint, Pen pen)
		{
			DrawMapPathGeometry(innerDrawingContext, DrawingContextTranslatorUtils.ConvertLineToPath(startPoint, endPoint), FillPattern.Transparent, pen);
		}

		public override void DrawPolygon(IDrawingContext innerDrawingContext, IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
		{
			var list = points.ToList();
			// Fewer than two points draws nothing.
			if (list.Count <= 1)
				return;
			var pathGeometry = new DrawingPathGeometry(list[0], true, true);
			for (var i = 1; i < list.Count; i++)
				pathGeometry.AddLine(list[i]);
			// The closing edge is added as a real line so MapPathGeometry wiggles it too.
			pathGeometry.AddLine(list[0]);
			DrawMapPathGeometry(innerDrawingContext, pathGeometry, fill, pen);
		}

		public override void DrawPolyline(IDrawingContext innerDrawingContext, IEnumerable<Vector2D> points, Pen pen)
		{
			var list = points.ToList();
			if (list.Count <= 1)
				return;
			var pathGeometry = new DrawingPathGeometry(list[0], false, true);
			for (var i = 1; i < list.Count; i++)
				pathGeometry.AddLine(list[i]);
			DrawMapPathGeometry(innerDrawingContext, pathGeometry, FillPattern.Transparent, pen);
		}

		public override void DrawEllipse(IDrawingContext innerDrawingContext, Vector2D location, Vector2D size, FillPattern fill, Pen pen)
		{
			DrawMapPathGeometry(innerDrawingContext, DrawingContextTranslatorUtils.ConvertEllipseToPath(location, size), fill, pen);
		}

		public override void DrawGeometry(IDrawingContext innerDrawingContext, DrawingGeometry geometry, FillPattern fill, Pen pen)
		{
			// Maps through DrawingGeometryMapper and draws straight on the inner context, not
			// through base.DrawGeometry.
			innerDrawingContext.DrawGeometry(DrawingGeometryMapper.MapGeometry(geometry, this), fill, pen);
		}

		public override void DrawText(IDrawingContext innerDrawingContext, string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
		{
			innerDrawingContext.DrawText(text, bounds, vAlign, textAlign, MapFont(font), textFill, textBackground);
		}

		public override void DrawText(IDrawingContext innerDrawingContext, string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
		{
			// The inner overload takes textAlign before textPivot. Text is not sketched.
			innerDrawingContext.DrawText(text, position, textAlign, textPivot, MapFont(font), textFill, textBackground);
		}

		/// <summary>
		/// Builder visitor for one segment. Build dispatches to the matching override, which fills
		/// resultSegments with replacement segments and sets lastPoint to the segment's end.
		/// </summary>
		private class  DrawingSegmentMapper: DrawingSegmentBuilder
		{
			private Vector2D startPoint = Vector2D.Empty;
			private readonly List<DrawingSegment> resultSegments = new List<DrawingSegment>();
			private SketchDrawingContextTranslator sketch;
			private Vector2D lastPoint = Vector2D.Empty;

			public static Tuple<Vector2D, List<DrawingSegment>> Map(SketchDrawingContextTranslator sketch, Vector2D startPoint, DrawingSegment drawingSegment)
			{
				var builder = new DrawingSegmentMapper()
				{ startPoint = startPoint, sketch = sketch };
				// A fresh builder is used per segment, so no output carries over between segments.
				drawingSegment.Build(builder);
				return new Tuple<Vector2D, List<DrawingSegment>>(builder.lastPoint, builder.resultSegments);
			}

			public override void BuildArc(DrawingArcSegment arcSegment)
			{
				sketch.SetRandomSeed(arcSegment.GetHashCode());
				var p1 = startPoint;
				var p2 = arcSegment.EndPoint;
				var rx = arcSegment.Size.X;
				var ry = arcSegment.Size.Y;
				// Zero radii or coincident endpoints add no segments, but lastPoint still moves to
				// the end.
				if (Math.Abs(rx * ry) < 1E-9 || (p1 - p2).Length < 1E-9)
				{
					lastPoint = arcSegment.EndPoint;
					return;
				}
				//theta - угол, задающий поворот эллипса
				var p2trans = (p2 - p1).Rotate(GeometryUtilities.ConvertToRadians(-arcSegment.RotationAngle));

				//список использованн формул можно найти тут: http://www.w3.org/TR/SVG/implnote.html#ArcImplementationNotes

				//B = 2*(x1 - x2)*ry^2
				var B = 2*p2trans.X*ry*ry;
				//A = 2*(y1-y2)*rx^2
				var A = 2*p2trans.Y*rx*rx;
				//f(x,y) = ry^2*x^2 + rx^2*y^2 - rx^2*ry^2

				//c = f(x1-x2, y1-y2)
				var c = p2trans.X*p2trans.X*ry*ry + p2trans.Y*p2trans.Y*rx*rx;
				//корни квадратного уравнения, составленного для поиска центра
				double y1, y2, x1, x2;
				//если А = 0, то B ненулевой - нужно сначала найти y1 и y2
				if (Math.Abs(B) > 1e-9)
				{
					// Start offset (x, y) and end offset (x + p2x, y + p2y) from the centre both
					// lie on the origin-centred ellipse. Subtracting the two equations gives B*x +
					// A*y + c = 0; substituting x = (-c - A*y)/B into the ellipse equation gives
					// this quadratic in y.
					double aSqr = rx*rx*B*B + A*A*ry*ry;
					double bSqr = 2*c*A*ry*ry;
					double cSqr = c*c*ry*ry - rx*rx*ry*ry*B*B;
					// A negative discriminant is folded to its absolute value instead of producing
					// NaN.
					double sqrtSqr = Math.Sqrt(Math.Abs(bSqr*bSqr - 4*aSqr*cSqr));
					y1 = (-bSqr + sqrtSqr)/(2.0*aSqr);
					x1 = (-c - y1*A)/B;
					y2 = (-bSqr - sqrtSqr)/(2.0*aSqr);
					x2 = (-c - y2*A)/B;
				}
					//если А != 0, то сначала надо найти x1 и x2
				else
				{
					// B near zero means the end lies straight along the rotated y axis, so this
					// branch solves the quadratic in x using A.
					var aSqr = rx*rx*B*B + A*A*ry*ry;
					var bSqr = 2*c*B*rx*rx;
					var cSqr = c*c*rx*rx - rx*rx*ry*ry*A*A;
					var sqrtSqr = Math.Sqrt(Math.Abs(bSqr*bSqr - 4*aSqr*cSqr));
					x1 = (-bSqr + sqrtSqr)/(2*aSqr);
					y1 = (-c - x1*B)/A;
					x2 = (-bSqr - sqrtSqr)/(2*aSqr);
					y2 = (-c - x2*B)/A;
				}
				//два возможных параметра, описывающих координаты эллипса поворота
				var center1 = new Vector2D(x1, y1);
				// (x1, y1) is the start relative to the first candidate centre, so adding p2trans
				// gives the end relative to that centre.
				var endC1 = center1 + p2trans;
				var center2 = new Vector2D(x2, y2);
				//вычисляем углы для полученных центров эллипса
				var angle1 = GeometryUtilities.GetAngleBy3Points(center1, Vector2D.Empty, endC1);
				// Large arcs take the complementary sweep, and counterclockwise arcs negate it, so
				// angle1 is signed.
				if (arcSegment.IsLargeArc)
					angle1 = 2*Math.PI - angle1;
				if (arcSegment.SweepDirection == DrawingSweepDirection.Counterclockwise)
					angle1 = -angle1;

				//если флаг совпадает с ориентацией const p2trans.V, то выбираем второй набор корней в противном случае, первый
				var angleIndicator = (arcSegment.IsLargeArc ^
					(arcSegment.SweepDirection == DrawingSweepDirection.Clockwise));
				// The orientation of start, centre and end, XORed with the large-arc/sweep flags,
				// picks which of the two centre solutions matches the requested arc.
				var transIndicator = GeometryUtilities.GetAngleOrientation(center1, Vector2D.Empty, endC1) == 1 ^ angleIndicator? center1: center2;

				// The polar angle of the chosen start offset serves as the first parametric angle.
				var start = transIndicator.Angle;

				// Used to carry points on the axis-aligned, origin-centred ellipse back into
				// drawing coordinates.
				var iTransform = AffineTransform.CreateRotateTransform(p1,
					GeometryUtilities.ConvertToRadians(-arcSegment.RotationAngle)).Translate(transIndicator - p1).Inverse();
				// Approximates arc length as mean radius × |sweep|. For rx = ry = 10 and a quarter
				// turn, about 15.7 gives 3 points, plus 3, so 6.
				int pointCount = sketch.GetPointCount((rx + ry)/2 * Math.Abs(angle1)) + 3;
				if (pointCount <=1)
				{
					resultSegments.Add(arcSegment);
				}
				else
				{
					// Index 0 is the start, already the current point. Interior samples are
					// jittered, and the exact end point is added after the loop.
					for (int i = 1; i < pointCount; i++)
					{
						var angle = start + angle1 * i / pointCount;
						var p = iTransform.Apply(new Vector2D(rx * Math.Cos(angle), ry * Math.Sin(angle)));

						resultSegments.Add(new DrawingLineSegment(sketch.GetWiggle(p)));
					}
					resultSegments.Add(new DrawingLineSegment(arcSegment.EndPoint));
				}
				lastPoint = arcSegment.EndPoint;
			}

			private void AddSegm(Vector2D start, Vector2D end)
			{
				// Reseeds from the chord vector, so equal start-to-end offsets get the same wiggle
				// pattern.
				sketch.SetRandomSeed((end - start).GetHashCode());

				var wiggles = sketch.GetWiggles(start, end);
				// Index 0 is the start point, which is already the path's current point.
				for (var i = 1; i < wiggles.Length; i++)
					resultSegments.Add(new DrawingLineSegment(wiggles[i]));
			}

			public override void BuildLine(DrawingLineSegment lineSegment)
			{
				AddSegm(startPoint, lineSegment.EndPoint);
				lastPoint = lineSegment.EndPoint;
			}

			public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
			{
				sketch.SetRandomSeed(quadraticBezierSegment.GetHashCode());
				var p1 = startPoint;
				var p2 = quadraticBezierSegment.ControlPoint;
				var p3 = quadraticBezierSegment.EndPoint;

				// With the default SegmentLength of 10, curves up to 5 units long give n = 1 and
				// keep the original unwiggled curve.
				var n = sketch.GetPointCount(GeometryUtilities.GetQuadraticBezierLength(p1, p2, p3, 200));
				if (n <= 1)
				{
					resultSegments.Add(quadraticBezierSegment);
				}
				else
					{
					// Samples t = 0, 1/n, …, (n-1)/n, so the start point is also jittered. For n =
					// 3 that gives 3 jittered points plus the exact end.
					for (var i = 0; i < n; i++)
						resultSegments.Add(new DrawingLineSegment(sketch.GetWiggle(GeometryUtilities.GetQuadraticBezierPoint(p1, p2, p3, 1.0*i/n))));
				
					resultSegments.Add(new DrawingLineSegment(quadraticBezierSegment.EndPoint));
				}
				lastPoint = quadraticBezierSegment.EndPoint;
			}

			public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
			{
				// Same sampling scheme as the quadratic case, using the cubic curve's length and
				// points.
				sketch.SetRandomSeed(cubicBezierSegment.GetHashCode());
				var p1 = startPoint;
				var p2 = cubicBezierSegment.ControlPoint1;
				var p3 = cubicBezierSegment.ControlPoint2;
				var p4 = cubicBezierSegment.EndPoint;

				var n = sketch.GetPointCount(GeometryUtilities.GetCubicBezierLength(p1, p2, p3, p4, 200));
				if (n <= 1)
				{
					resultSegments.Add(cubicBezierSegment);
				}
				else
				{

					for (var i = 0; i < n; i++)
						resultSegments.Add(new DrawingLineSegment(sketch.GetWiggle(GeometryUtilities.GetCubicBezierPoint(p1, p2, p3, p4, 1.0*i/n))));
					resultSegments.Add(new DrawingLineSegment(cubicBezierSegment.EndPoint));
				}
				lastPoint = cubicBezierSegment.EndPoint;
				lastPoint = cubicBezierSegment.EndPoint;
			}
		}

		/// <summary>
		/// Geometry visitor. Each Build override stores the sketched version of one geometry kind
		/// in resultGeometry, which MapGeometry returns.
		/// </summary>
		private class DrawingGeometryMapper: DrawingGeometryBuilder
		{
			private SketchDrawingContextTranslator sketch;
			private DrawingGeometry resultGeometry;
			public static DrawingGeometry MapGeometry(DrawingGeometry geometry, SketchDrawingContextTranslator sketch)
			{
				var builder = new DrawingGeometryMapper() { sketch = sketch };
				geometry.Build(builder);
				return builder.resultGeometry;
			}

			public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
			{
				resultGeometry = sketch.MapPathGeometry(DrawingContextTranslatorUtils.ConvertEllipseToPath(ellipseGeometry.Location, ellipseGeometry.Size));
			}

			public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
			{
				resultGeometry = sketch.MapPathGeometry(DrawingContextTranslatorUtils.ConvertRectangleToPath(rectangleGeometry.Location, rectangleGeometry.Size, rectangleGeometry.CornerRadius));
			}

			public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
			{
				resultGeometry = sketch.MapPathGeometry(pathGeometry);
			}

			public override void BuildLineGeometry(DrawingLineGeometry lineGeometry)
			{
				resultGeometry = sketch.MapPathGeometry(DrawingContextTranslatorUtils.ConvertLineToPath(lineGeometry.StartPoint, lineGeometry.EndPoint));
			}

			public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
			{
				var resultGroup = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
				// The constructor's EvenOdd is replaced by the source group's own fill rule.
				resultGroup.FillRule = geometryGroup.FillRule;
				foreach (var geometry in geometryGroup.SubGeometrys)
					resultGroup.Add(MapGeometry(geometry, sketch));
				resultGeometry = resultGroup;
			}
		}
	}
}
