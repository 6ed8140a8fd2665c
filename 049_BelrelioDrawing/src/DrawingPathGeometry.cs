/*
 * Keeps a path as a start point plus a list of line, quadratic, cubic and arc segments, and sends
 * it to BuildPathGeometry. For bounds and hit tests it flattens itself into a Polygon2D. A line
 * adds its end point; a quadratic or arc is first turned into cubics, and each cubic is split
 * again and again by parameter to add points along the curve. The polygon is cached. It is rebuilt
 * only when the start point, IsClosed, the Segments list reference or its count differs from the
 * last build. Editing a segment in place, or swapping one without changing the count, keeps the
 * stale polygon.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
	public class DrawingPathGeometry : DrawingGeometry
	{
		/// <summary>
		/// Built lazily by GetPolygon; it is rebuilt when StartPoint, IsClosed or the segment list changes.
		/// </summary>
		private Polygon2D polygon;
		/// <summary>
		/// Snapshot of the inputs the cached polygon was built from; GetPolygon compares against
		/// these.
		/// </summary>
		private Vector2D polygonStartPoint;
		private List<DrawingSegment> polygonSegments;
		private int polygonSegmentCount;
		private bool polygonIsClosed;
		/// <summary>
		/// A cubic span whose end points are no more than sqrt(1.75), about 1.32 units, apart is
		/// not split further.
		/// </summary>
		private const float minLenghtSqr = 1.75f;
		/// <summary>
		/// The dot product of the unit vectors from a span's midpoint to its two ends is -1 for a
		/// straight span; splitting stops at or below -0.9995, an angle within about 1.8 degrees of
		/// straight.
		/// </summary>
		private const float DivisionThreshold = -0.9995f;
		/// <summary>
		/// Caps the split depth so a curve that never flattens cannot recurse without end.
		/// </summary>
		private const int maxRecurseDepth = 500;

		public DrawingPathGeometry()
		{
			this.IsClosed = true;
			this.IsFilled = true;
			this.Segments = new List<DrawingSegment>();
		}

		public DrawingPathGeometry(Vector2D startPoint) : this()
		{
			this.StartPoint = startPoint;
		}

		/// <summary>
		/// The path is filled, as with the constructors above.
		/// </summary>
		public DrawingPathGeometry(Vector2D startPoint, bool isClosed) : this(startPoint, isClosed, true)
		{
		}

		/// <summary>
		/// Does not chain to the parameterless constructor, so it sets every property itself.
		/// </summary>
		public DrawingPathGeometry(Vector2D startPoint, bool isClosed, bool isFilled)
		{
			StartPoint = startPoint;
			this.IsClosed = isClosed;
			this.IsFilled = isFilled;

			this.Segments = new List<DrawingSegment>();
		}

		public Vector2D StartPoint
		{
			get;
			set;
		}

		public bool IsClosed
		{
			get;
			set;
		}

		public bool IsFilled
		{
			get;
			set;
		}

		public List<DrawingSegment> Segments
		{
			get;
			set;
		}

		public void Add(DrawingSegment drawingSegment)
		{
			this.Segments.Add(drawingSegment);
		}

		public void Add(IEnumerable<DrawingSegment> drawingSegments)
		{
			foreach (var subSegment in drawingSegments)
			{
				this.Segments.Add(subSegment);
			}
		}

		public void AddLine(Vector2D endPoint)
		{
			this.Segments.Add(new DrawingLineSegment(endPoint));
		}

		public void AddPolyLine(params Vector2D[] points)
		{
			foreach (Vector2D point in points)
			{
				this.AddLine(point);
			}
		}

		public void AddArc(Vector2D size, double rotationAngle, bool isLargeArc, DrawingSweepDirection sweepDirection, Vector2D endPoint)
		{
			this.Segments.Add(new DrawingArcSegment(size, rotationAngle, isLargeArc, sweepDirection, endPoint));
		}

		public void AddArc(Vector2D size, double rotationAngle, int isLargeArc, int sweepDirection, Vector2D endPoint)
		{
			this.Segments.Add(new DrawingArcSegment(size, rotationAngle, isLargeArc, sweepDirection, endPoint));
		}

		public void AddQuadraticBezier(Vector2D controlPoint, Vector2D endPoint)
		{
			this.Segments.Add(new DrawingQuadraticBezierSegment(controlPoint, endPoint));
		}

		public void AddCubicBezier(Vector2D controlPoint1, Vector2D controlPoint2, Vector2D endPoint)
		{
			this.Segments.Add(new DrawingCubicBezierSegment(controlPoint1, controlPoint2, endPoint));
		}

		/// <summary>
		/// The first point becomes the start and each later point a line; the result is closed and
		/// filled by default. An empty sequence makes pts[0] throw.
		/// </summary>
		public static DrawingPathGeometry CreatePolygonPath(IEnumerable<Vector2D> points)
		{
			var pts = points.ToArray();
			var drawingPath = new DrawingPathGeometry(pts[0]);

			for (int i = 1; i < pts.Length; i++)
			{
				drawingPath.AddLine(pts[i]);
			}
			return drawingPath;
		}

		public override void Build(DrawingGeometryBuilder builder)
		{
			builder.BuildPathGeometry(this);
		}

		public Polygon2D GetPolygon()
		{
			// Segments is compared by reference, and its count is compared, so a new list or an
			// Add invalidates the cache but changed contents of the same length do not.
			if (this.polygon == null || this.StartPoint != this.polygonStartPoint || this.Segments != this.polygonSegments
				|| this.Segments.Count != this.polygonSegmentCount || this.IsClosed != this.polygonIsClosed)
			{
				this.polygon = this.CalculatePolygon();
				this.polygonStartPoint = this.StartPoint;
				this.polygonSegments = this.Segments;
				this.polygonSegmentCount = this.Segments.Count;
				this.polygonIsClosed = this.IsClosed;
			}

			return this.polygon;
		}

		/// <summary>
		/// Points are appended in path order, starting with StartPoint. currentPoint tracks the end
		/// of the previous segment, because curves and arcs are defined relative to it.
		/// </summary>
		private Polygon2D CalculatePolygon()
		{
			var pointList = new List<Vector2D>();

			pointList.Add(this.StartPoint);
			Vector2D currentPoint = this.StartPoint;

			int currentIndex = 1;

			void ProcessCubic(DrawingCubicBezierSegment segment)
			{
				// Adds the inner points of the curve; the start point is already in the list from
				// the previous segment, and the end point is added next.
				InsertBezierPoints(segment, currentPoint, pointList, currentIndex);

				pointList.Add(segment.EndPoint);
				currentIndex++;

				currentPoint = segment.EndPoint;
			}

			foreach (var segment in this.Segments)
			{
				// A segment of any other type adds no point and does not move currentPoint.
				switch (segment)
				{
					case DrawingLineSegment lineSegment:
						pointList.Add(lineSegment.EndPoint);
						currentIndex++;
	
						currentPoint = lineSegment.EndPoint;
						break;
					case DrawingCubicBezierSegment cubicBezierSegment:
						ProcessCubic(cubicBezierSegment);
						break;
					case DrawingQuadraticBezierSegment quadraticBezierSegment:
						// The quadratic is turned into a cubic that starts at the current point.
						ProcessCubic(DrawingPathUtilities.ConvertQuadraticToCubic(currentPoint, quadraticBezierSegment));
						break;
					case DrawingArcSegment arcSegment:
						// An arc may give several cubics; each is processed in turn, so
						// currentPoint advances to each one's end before the next.
						foreach (var cubicSegment in DrawingUtilities.ConvertArcToBezier(currentPoint, arcSegment))
						{
							ProcessCubic(cubicSegment);
						}
						break;
				}
			}

			// IsClosed goes to the polygon; IsFilled does not.
			return new Polygon2D(pointList.ToArray(), this.IsClosed);
		}

		/// <summary>
		/// Bisects the curve's parameter range [firstPos, lastPos] and returns how many points it
		/// added. The left half is done first, then the midpoint, then the right half, so points
		/// are appended in increasing t.
		/// </summary>
		private int InsertBezierPoints(DrawingCubicBezierSegment segment, Vector2D startPoint, List<Vector2D> points, int insertIndex,
			double firstPos = 0, double lastPos = 1, int recurseDepth = 1)
		{
			if (recurseDepth < maxRecurseDepth)
			{
				var p1 = GeometryUtilities.GetCubicBezierPoint(startPoint, segment.ControlPoint1, segment.ControlPoint2, segment.EndPoint, firstPos);
				var p3 = GeometryUtilities.GetCubicBezierPoint(startPoint, segment.ControlPoint1, segment.ControlPoint2, segment.EndPoint, lastPos);

				// If the span's ends are too close, e.g. 1 unit apart (square 1 < 1.75), nothing
				// is added. A cubic whose start equals its end also adds no inner points.
				if ((p1 - p3).LengthSquare > minLenghtSqr)
				{
					var points2 = 0;
					var midPos = (firstPos + lastPos) / 2;
					var p2 = GeometryUtilities.GetCubicBezierPoint(startPoint, segment.ControlPoint1, segment.ControlPoint2, segment.EndPoint, midPos);

					var vector12 = (p1 - p2).GetNormalized();
					var vector23 = (p3 - p2).GetNormalized();

					var doubleDistance = Vector2D.DotProduct(vector12, vector23);

					// Split when the span bends by more than the threshold, or when the midpoint
					// is t = 0.5. The second case forces at least one split at the top level even
					// if the points at t = 0, 0.5 and 1 happen to lie on a line.
					if (doubleDistance > DivisionThreshold || Math.Abs(midPos - 0.5f) < 0.0001f)
					{
						points2 += InsertBezierPoints(segment, startPoint, points, insertIndex, firstPos, midPos, recurseDepth + 1);
						points.Add(p2);
						points2++;
						// The right half's insert index is shifted by the points the left half and
						// the midpoint added.
						points2 += InsertBezierPoints(segment, startPoint, points, insertIndex + points2, midPos, lastPos, recurseDepth + 1);
						return points2;
					}
				}
			}

			return 0;
		}

		public override Rectangle2D BoundingBox
		{
			get
			{
				// Bounds, and every hit test below, come from the flattened polygon, so curves are
				// judged by their straight-line approximation.
				return GetPolygon().Bounds;
			}
		}

		public override bool HitTest(Vector2D point, double tolerance)
		{
			return GetPolygon().HitTest(point, tolerance);
		}

		public override bool HitTestFill(Vector2D point)
		{
			return GetPolygon().HitTestFill(point);
		}

		public override bool HitTestStroke(Vector2D point, double tolerance)
		{
			return GetPolygon().HitTestStroke(point, tolerance);
		}
	}
}
