/*
 * Draws shapes with a hand-drawn look. Every shape is first turned into a path geometry, then each
 * path segment is replaced by a chain of short line segments pushed off the true outline by a
 * small pseudo-random generator. The generator is reseeded from each segment's hash before
 * mapping, so a segment wobbles the same way on every redraw. MapPathGeometry feeds segments one
 * at a time to DrawingSegmentMapper, carrying each end point forward as the next start.
 * DrawingGeometryMapper chooses the conversion per geometry kind and recurses into groups, while
 * text passes through unchanged.
 */
using System;
using System.Collections.Generic;
using Belrelio;
using System.Linq;
using System.Windows;

namespace Belrelio.Drawing
{
	public class SketchDrawingContextTranslator: DrawingContextTranslator
	{

		/// <summary>
		/// Defaults aim for one point per 10 units of length, let step lengths vary by up to 60%
		/// and push points sideways by up to 15% of a step.
		/// </summary>
		public SketchDrawingContextTranslator()
		{
			SegmentLength = 10;
			SegmentVariance = 0.6;
			SegmentOffset = 0.3;
		}

		/// <summary>
		/// Linear congruential generator constants; reseeding restarts the sequence, so a segment's
		/// jitter depends only on its seed.
		/// </summary>
		private void SetRandomSeed(int seed)
		{	
			randomSeed = seed;
			randomA = 99997;
			randomB = 37;
			randomMod = 306783353;
		}
		
		/// <summary>
		/// The next seed is |a·seed + b| mod m; Math.Abs keeps the remainder non-negative, so the
		/// value returned lies in [0, 1).
		/// </summary>
		private double NextDouble()
		{
			randomSeed = Math.Abs(randomA * randomSeed + randomB) % randomMod;
			return randomSeed * 1.0 / randomMod;
		}
		
		/// <summary>
		/// Scales [0, 1) onto [minValue, maxValue); for example, 0.25 mapped onto (-0.5, 0.5) gives
		/// -0.25.
		/// </summary>
		private double NextDouble(double minValue, double maxValue)
		{
			return minValue + NextDouble() * (maxValue - minValue);
		}
				
		private int randomA;
		private int randomB;
		private int randomSeed;		
		private int randomMod;

		
		public double SegmentLength { get; set; }
		public double SegmentVariance { get; set; }
		public double SegmentOffset { get; set; }
		
		/// <summary>
		/// (dir.Y, -dir.X) is dir turned a quarter turn. Because dir is not normalised, the
		/// sideways shift scales with its length: a step of 10 with SegmentOffset 0.3 moves the
		/// point at most 1.5 either way.
		/// </summary>
		protected Point CreateOrthoVector(Vector2D dir, Point point)
		{
			return (Point)((Vector2D)point + new Vector2D(dir.Y, -dir.X) * NextDouble(-0.5, 0.5) * SegmentOffset);
		}
		
		/// <summary>
		/// With SegmentLength 10, a length of 25 gives Math.Round(2.5) = 2 (ties go to even) plus
		/// 1, so 3; any length up to 5 gives 1.
		/// </summary>
		protected int GetPointCount(double length)
		{
			return (int) (Math.Round(length / SegmentLength) + 1);
		}
		
		/// <summary>
		/// Splits start to end into pointCount nominal steps and advances by each step times a
		/// random factor in [1 − SegmentVariance, 1 + SegmentVariance). A sideways-shifted copy of
		/// each position is recorded, and the first and last entries are the exact start and end.
		/// For example, (0,0) to (30,0) gives 4 steps of 7.5 and at most 3 inner points.
		/// </summary>
		protected Vector2D[] GetWiggles(Vector2D start, Vector2D end)
		{
			Vector2D ve = end - start;
			double lineLength = ve.Length;
			int pointCount = GetPointCount(ve.Length);
			Vector2D dirVector = ve / pointCount;
			double dirVectorLength = dirVector.Length;
			
			// A negative SegmentLength, for example, can make the count zero or less, and the bare
			// line is returned then.
			if (pointCount <= 0) 
				return new Vector2D[] {start, end};

			List<Vector2D> result = new List<Vector2D> {start};
			Vector2D currPoint = start;
			double currLength = 0;
			for (int i = 1; i < pointCount; i++)
			{
				var random = 1 + NextDouble(-1.0, 1.0) * SegmentVariance;
				currLength += random;
				currPoint = currPoint + dirVector * random;
				// The shifted point is stored, but currPoint stays on the line, so sideways
				// offsets never accumulate along the chain.
				Vector2D orthopoint = (Vector2D) CreateOrthoVector(dirVector, (Point) currPoint);
				// currLength counts steps, so multiplying it by the step length gives the distance
				// travelled; the loop stops before a point would land past end.
				if (currLength * dirVectorLength > lineLength) break; 
				result.Add(orthopoint);
			}
			result.Add(end);
			return result.ToArray();
		
		}
		
		/// <summary>
		/// Moves each coordinate independently by up to ±2·SegmentVariance, which is ±1.2 with the
		/// defaults.
		/// </summary>
		protected Vector2D GetWiggle(Vector2D point) 
		{
			return new Vector2D(
				point.X + NextDouble(-2.0, 2.0) * SegmentVariance, 
				point.Y + NextDouble(-2.0, 2.0) * SegmentVariance);
		}
				
		/// <summary>
		/// Keeps the start point and the closed and filled flags. lastPoint is needed because a
		/// segment stores only its end, so each mapping must be told where the previous one
		/// finished.
		/// </summary>
		protected DrawingPathGeometry MapPathGeometry(DrawingPathGeometry pathGeometry)
		{
			var result = new DrawingPathGeometry(pathGeometry.StartPoint, pathGeometry.IsClosed, pathGeometry.IsFilled);
			Vector2D lastPoint = pathGeometry.StartPoint;
			foreach (var pathSegment in pathGeometry.Segments)
			{
				var pointSegmentTuple = DrawingSegmentMapper.Map(this, lastPoint, pathSegment);
				lastPoint = pointSegmentTuple.Item1;
				foreach (var item in pointSegmentTuple.Item2) result.Add(item);
			}
			return result;
		}
		
		/// <summary>
		/// One instance serves each mapped segment: startPoint is the input, and Map reads
		/// resultSegments and lastPoint back after the segment's Build callback has run.
		/// </summary>
		class DrawingSegmentMapper: DrawingSegmentBuilder
		{
			SketchDrawingContextTranslator sketch;
		
		 	public static Tuple<Vector2D, List<DrawingSegment>> Map(SketchDrawingContextTranslator sketch, Vector2D startPoint, DrawingSegment drawingSegment)
			{
				var mapper = new DrawingSegmentMapper();
				mapper.startPoint = startPoint;
				mapper.sketch = sketch;
				drawingSegment.Build(mapper);
				return new Tuple<Vector2D, List<DrawingSegment>>(mapper.lastPoint, mapper.resultSegments);
			}
			
			Vector2D startPoint = Vector2D.Empty;
			readonly List<DrawingSegment> resultSegments = new List<DrawingSegment>();
			
			
			Vector2D lastPoint = Vector2D.Empty;
			

            /// <summary>
            /// Finds the ellipse centre from the end points, radii and rotation, then derives the
            /// start angle and the signed sweep. It then emits jittered line segments sampled along
            /// the ellipse.
            /// </summary>
            public override void BuildArc(DrawingArcSegment arcSegment)
            {
	            sketch.SetRandomSeed(arcSegment.GetHashCode());
	            var p1 = startPoint;
	            var p2 = arcSegment.EndPoint;
	            double rX = arcSegment.Size.X, rY = arcSegment.Size.Y;
	            // A zero radius or coincident end points emit no segments; only lastPoint moves
	            // on.
	            if (Math.Abs(rX * rY) < 1e-9 || (p1 - p2).Length < 1e-9)
	            {
		            lastPoint = arcSegment.EndPoint;
		            return;
	            }
	            // p is p2 − p1 turned by −RotationAngle, so the ellipse axes line up with x and y.
	            var p = (p2 - p1).Rotate(GeometryUtilities.ConvertToRadians(-arcSegment.RotationAngle));
	            // Let (x, y) be the vector from the centre to p1; both it and (x, y) + p must
	            // satisfy x²/rX² + y²/rY² = 1. Subtracting the two equations gives the line A·x +
	            // B·y + C = 0, and substituting that back gives a quadratic whose two roots are
	            // the candidates c1 and c2. Math.Abs keeps Math.Sqrt from returning NaN when the
	            // discriminant is negative.
	            double A = 2 * p.X * rY * rY, B = 2 * p.Y * rX * rX, C = p.X * p.X * rY * rY + p.Y * p.Y * rX * rX,
		            D = 2 * B * C * rY * rY, E = C * C * rY * rY - rX * rX * rY * rY * A * A, DE = D * D - 4 * (A * A * rX * rX + B * B * rY * rY) * E, Ss = Math.Sqrt( Math.Abs( DE));
	            double x1, y1, x2, y2;
	            // Solving for y first divides by A, so when A is near zero the else branch solves
	            // for x and divides by B instead.
	            if (Math.Abs(A) > 1e-9)
	            {
		            y1 = (-D + Ss) / (2 * (A * A * rX * rX + B * B * rY * rY));
		            x1 = (-C - y1 * B) / A;
		            y2 = (-D - Ss) / (2 * (A * A * rX * rX + B * B * rY * rY));
		            x2 = (-C - y2 * B) / A;
	            }
	            else
	            {
		            var W = A * A * rX * rX + B * B * rY * rY;
		            var Q = 2 * C * A * rX * rX;
		            var F = C * C * rX * rX - rX * rX * rY * rY * B * B; 
		            var R = Q * Q - 4 * W * F;
		            var S = Math.Sqrt(Math.Abs(R));
		            x1 = (-Q + S) / (2 * W);
		            y1 = (-C - x1 * A) / B;
		            x2 = (-Q - S) / (2 * W);
		            y2 = (-C - x2 * A) / B;
	            }
	            var c1 = new Vector2D(x1, y1);
	            var d1 = c1 + p;
	            var c2 = new Vector2D(x2, y2);
	            // This is the sweep between the two end points as seen from the centre. A large
	            // arc takes the remaining 2π, and a clockwise sweep makes the angle negative.
	            double angle = GeometryUtilities.GetAngleBy3Points(c1, Vector2D.Empty, d1);
	            if (arcSegment.IsLargeArc) angle = Math.PI * 2 - angle;
	            if (arcSegment.SweepDirection == DrawingSweepDirection.Clockwise) angle = -angle;
	            // rev and the turning direction of c1, origin, d1 pick which root serves as the
	            // centre vector; dCA is the starting angle.
	            bool rev = !(arcSegment.IsLargeArc ^ arcSegment.SweepDirection != DrawingSweepDirection.Clockwise);
	            Vector2D dC = GeometryUtilities.GetAngleOrientation(c1, Vector2D.Empty, d1) == 1 ^ 
		            rev ? c1 : c2;
	            double dCA = dC.Angle;
	            // m turns about p1 into the ellipse frame and is then shifted by the centre
	            // offset. Its inverse carries points on the axis-aligned ellipse centred at the
	            // origin back into drawing space.
	            var m = AffineTransform.CreateRotateTransform(p1, GeometryUtilities.ConvertToRadians(-arcSegment.RotationAngle));
	            var m1 = (m.Translate(dC - p1).Inverse());
	            // Mean radius times |angle| approximates the arc length, and 3 extra segments are
	            // added on top. For example, radii of 20 and a quarter turn give about 31.4, so 4
	            // + 3 = 7 segments: 6 jittered inner points plus the exact end.
	            int segments = sketch.GetPointCount((rX + rY) / 2 * Math.Abs(angle)) + 3;
	            // Because of the +3, this branch needs GetPointCount to return −2 or less, which a
	            // negative SegmentLength can cause; the arc is then kept unchanged.
	            if (segments <= 1)
	            {
		            resultSegments.Add((DrawingSegment) arcSegment);
		            lastPoint = arcSegment.EndPoint;
		            return;
	            }
	            for (int i = 1; i < segments; i++)
	            {
		            double nextAngle = dCA + angle * i / segments;
		            var np = m1.Apply(new Vector2D(rX * Math.Cos(nextAngle), rY * Math.Sin(nextAngle)));
		            resultSegments.Add(new DrawingLineSegment(sketch.GetWiggle(np)));
	            }
	            // The end point is added without jitter so the next segment joins it exactly.
	            resultSegments.Add(new DrawingLineSegment(arcSegment.EndPoint));
	            lastPoint = arcSegment.EndPoint;
            }

			/// <summary>
			/// The seed comes from the delta vector, so lines with the same direction and length
			/// wobble alike wherever they sit. points[0] is start, where the path already is, so it
			/// is skipped.
			/// </summary>
			private void AddSegm(Vector2D start, Vector2D end)
			{
				var seed = (end - start).GetHashCode();
				sketch.SetRandomSeed(seed);
				var points = sketch.GetWiggles(start, end);
				for (int i = 1; i < points.Length; i++)
					resultSegments.Add(new DrawingLineSegment(points[i]));
			}
			
            public override void BuildLine(DrawingLineSegment lineSegment)
            {
				AddSegm(startPoint, lineSegment.EndPoint);
				lastPoint = lineSegment.EndPoint;
            }         
			
            /// <summary>
            /// Samples the curve at t = i / segments, jitters each point and keeps the exact end.
            /// For example, a length of 40 gives 5 samples at t = 0, 0.2, 0.4, 0.6 and 0.8; curves
            /// of length 5 or less are kept unchanged.
            /// </summary>
            public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
            {
				sketch.SetRandomSeed(quadraticBezierSegment.GetHashCode());
				var p0 = startPoint;
				var p1 = quadraticBezierSegment.ControlPoint;
				var p2 = quadraticBezierSegment.EndPoint;
				
				const int sampleSize = 200;
				
				double length = GeometryUtilities.GetQuadraticBezierLength(p0, p1, p2, sampleSize);
				int segments = sketch.GetPointCount(length);
				if (segments <= 1)
				{
	            	resultSegments.Add(quadraticBezierSegment);
	            	lastPoint = quadraticBezierSegment.EndPoint;
	            	return;
				}
				// i = 0 is t = 0, so the first emitted point is a jittered copy of the start.
				for (int i = 0; i < segments; i++) 
				{
					resultSegments.Add(new DrawingLineSegment(sketch.GetWiggle(
						GeometryUtilities.GetQuadraticBezierPoint(
							p0, p1, p2, 1.0 * i / segments))));
				}
				resultSegments.Add(new DrawingLineSegment(quadraticBezierSegment.EndPoint));
				lastPoint = quadraticBezierSegment.EndPoint;
            }
			
            /// <summary>
            /// Uses the same scheme as the quadratic case, with a cubic curve and its own seed.
            /// </summary>
            public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
            {
	            sketch.SetRandomSeed(cubicBezierSegment.GetHashCode());
	            var p0 = startPoint;
	            var p1 = cubicBezierSegment.ControlPoint1;
	            var p2 = cubicBezierSegment.ControlPoint2;
	            var p3 = cubicBezierSegment.EndPoint;

	            const int sampleSize = 200;

	            double length = GeometryUtilities.GetCubicBezierLength(p0, p1, p2, p3, sampleSize);
	            int segments = sketch.GetPointCount(length);
	            if (segments <= 1)
	            {
		            resultSegments.Add((DrawingSegment) cubicBezierSegment);
		            lastPoint = cubicBezierSegment.EndPoint;
		            return;
	            }

	            for (int i = 0; i < segments; i++)
		            resultSegments.Add(new DrawingLineSegment(sketch.GetWiggle(
			            GeometryUtilities.GetCubicBezierPoint(
				            p0, p1, p2, p3, 1.0 * i / segments))));
	            resultSegments.Add(new DrawingLineSegment(cubicBezierSegment.EndPoint));
	            lastPoint = cubicBezierSegment.EndPoint;			
				
				
				lastPoint = cubicBezierSegment.EndPoint;
            }
        }
		
		/// <summary>
		/// Chooses the conversion per geometry kind through the builder callbacks; whichever
		/// callback runs sets resultGeometry, which MapGeometry returns.
		/// </summary>
		class DrawingGeometryMapper: DrawingGeometryBuilder
		{
			SketchDrawingContextTranslator sketch;
			DrawingGeometry resultGeometry;
			
			public static DrawingGeometry MapGeometry(DrawingGeometry geometry, SketchDrawingContextTranslator sketch)
			{
				var result = new DrawingGeometryMapper();
				result.sketch = sketch;
				geometry.Build(result);
				return result.resultGeometry;
			}
		
		    public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
		    {
		    	resultGeometry = sketch.MapPathGeometry(
		    		DrawingContextTranslatorUtils.ConvertEllipseToPath(
		    			ellipseGeometry.Location, 
		    			ellipseGeometry.Size));
		    }
		    public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
		    {
		    	resultGeometry = sketch.MapPathGeometry(
		    		DrawingContextTranslatorUtils.ConvertRectangleToPath(
		    			rectangleGeometry.Location, 
		    			rectangleGeometry.Size, 
		    			rectangleGeometry.CornerRadius));
		    }
		    public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
		    {
		    	resultGeometry = sketch.MapPathGeometry(pathGeometry);
		    }
		    public override void BuildLineGeomtry(DrawingLineGeometry lineGeometry)
		    {
		    	resultGeometry = sketch.MapPathGeometry(
		    		DrawingContextTranslatorUtils.ConvertLineToPath(
		    			lineGeometry.StartPoint, 
		    			lineGeometry.EndPoint));
		    }		    
		    public override void BuildGeomtryGroup(DrawingGeometryGroup geometryGroup)
		    {
		    	// The EvenOdd passed here is replaced on the next line by the source group's fill
		    	// rule. Each sub-geometry is mapped with a fresh mapper, so nested groups recurse.
		    	var geometries = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
		    	geometries.FillRule = geometryGroup.FillRule;
		    	foreach (var geometry in geometryGroup.SubGeometrys) geometries.Add(MapGeometry(geometry, sketch));
		    	resultGeometry = geometries;
		    }
		    
		}
		
		
		/// <summary>
		/// Calls base.DrawGeometry rather than this class's override, so the already mapped path is
		/// not mapped a second time.
		/// </summary>
		protected void DrawMapPathGeometry(IDrawingContext innerDrawingContext, 
		                                DrawingPathGeometry pathGeometry, 
		                                FillPattern fill, Pen pen)
		{
			base.DrawGeometry(innerDrawingContext, MapPathGeometry(pathGeometry), fill, pen);
		}

		/// <summary>
		/// Fonts are passed through as they are.
		/// </summary>
		protected Font MapFont(Font font)
		{
			return font;
		}

		public override void DrawRectangle(IDrawingContext innerDrawingContext, 
		                                   Vector2D location, Vector2D size,
		                                   double cornerRadius,
		                                   FillPattern fill, Pen pen)
		{
			DrawMapPathGeometry(innerDrawingContext, 
			                    DrawingContextTranslatorUtils.ConvertRectangleToPath(
									location, size, cornerRadius), fill, pen);
        }
		
		public override void DrawLine(IDrawingContext innerDrawingContext, 
		                              Vector2D startPoint, 
		                              Vector2D endPoint, 
		                              Pen pen)
		{
			DrawMapPathGeometry(innerDrawingContext, 
			                    DrawingContextTranslatorUtils.ConvertLineToPath(
									startPoint, endPoint), 
			                    FillPattern.Transparent, pen);
		}
		
		/// <summary>
		/// Fewer than two points draw nothing. The explicit line back to the first point makes the
		/// closing edge wobble like the rest.
		/// </summary>
		public override void DrawPolygon(IDrawingContext innerDrawingContext, 
		                                 IEnumerable<Vector2D> points, 
		                                 FillPattern fill, Pen pen)
		{
			var pointList = points.ToList();
			if (pointList.Count <= 1) return;
			var pathGeometry = new DrawingPathGeometry(pointList[0], true, true);
			for (int i = 1; i < pointList.Count; i++)
			{
				pathGeometry.AddLine(pointList[i]);
			}
			pathGeometry.AddLine(pointList[0]);
			DrawMapPathGeometry(innerDrawingContext, pathGeometry, fill, pen);
		}
		
		public override void DrawPolyline(IDrawingContext innerDrawingContext, 
		                                  IEnumerable<Vector2D> points, Pen pen)
		{
			var pointList = points.ToList();
			if (pointList.Count <= 1) return;
			// The path is open; the filled flag is set, but the fill passed is transparent.
			var pathGeometry = new DrawingPathGeometry(pointList[0], false, true);
			for (int i = 1; i < pointList.Count; i++)
			{
				pathGeometry.AddLine(pointList[i]);
			}
			DrawMapPathGeometry(innerDrawingContext, pathGeometry, FillPattern.Transparent, pen);
		}
		
		public override void DrawEllipse(IDrawingContext innerDrawingContext, 
		                                 Vector2D location, Vector2D size, 
		                                 FillPattern fill, Pen pen)
		{
			DrawMapPathGeometry(innerDrawingContext,
			                    DrawingContextTranslatorUtils.ConvertEllipseToPath(
									location, size), 
			                    fill, pen);
		}
		
		/// <summary>
		/// Maps the geometry and hands it straight to the inner context.
		/// </summary>
		public override void DrawGeometry(IDrawingContext innerDrawingContext, 
		                                  DrawingGeometry geometry, 
		                                  FillPattern fill, Pen pen)
		{
			innerDrawingContext.DrawGeometry(DrawingGeometryMapper.MapGeometry(geometry, this), fill, pen);
		}

		/// <summary>
		/// Text is forwarded unchanged apart from MapFont.
		/// </summary>
		public override void DrawText(IDrawingContext innerDrawingContext, string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
		{
			innerDrawingContext.DrawText(text, bounds, vAlign, textAlign, MapFont(font), textFill, textBackground);
		}

		public override void DrawText(IDrawingContext innerDrawingContext, string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
		{
			innerDrawingContext.DrawText(text, position, textPivot, textAlign, MapFont(font), textFill, textBackground);
		}
		}
}
