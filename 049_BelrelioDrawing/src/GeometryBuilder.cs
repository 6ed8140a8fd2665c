/*
 * Builds a list of geometries through chained calls. Segment calls need an open path and otherwise
 * throw InvalidOperationException. ClosePath stores the path as closed, and StartPath or any Add
 * shape call first stores it as open. A started path with no segments is dropped. After any path
 * ends, a new StartPath is needed before more segments.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Fluent builder that holds one open path at a time; starting a path or adding a shape
	/// stores the unfinished path as an open figure.
	/// </summary>
	public sealed class GeometryBuilder
	{
		/// <summary>
		/// Finished geometries in the order they were completed.
		/// </summary>
		private List<DrawingGeometry> geometries = new List<DrawingGeometry>();
		/// <summary>
		/// Segments of the open path; reused and cleared each time a path is stored.
		/// </summary>
		private List<DrawingSegment> segments = new List<DrawingSegment>();
		/// <summary>
		/// Null means no path is open.
		/// </summary>
		private Vector2D? startPoint;

		public GeometryBuilder StartPath(Vector2D startPoint)
		{
			// Any previously open path is stored unclosed.
			this.EndPath(false);
			this.startPoint = startPoint;

			return this;
		}

		public GeometryBuilder AddSegment(DrawingSegment segment)
		{
			// Throws when no StartPath has been made since the last path ended.
			this.CheckPathStarted();
			this.segments.Add(segment);
			return this;
		}

		public GeometryBuilder LineTo(Vector2D point)
		{
			return AddSegment(new DrawingLineSegment(point));
		}

		public GeometryBuilder QuadraticBezier(Vector2D controlPoint, Vector2D endPoint)
		{
			return AddSegment(new DrawingQuadraticBezierSegment(controlPoint, endPoint));
		}

		public GeometryBuilder CubicBezier(Vector2D controlPoint1, Vector2D controlPoint2, Vector2D endPoint)
		{
			return AddSegment(new DrawingCubicBezierSegment(controlPoint1, controlPoint2, endPoint));
		}

		public GeometryBuilder Arc(Vector2D size, double rotationAngle, bool isLargeArc, DrawingSweepDirection sweepDirection, Vector2D endPoint)
		{
			return AddSegment(new DrawingArcSegment(size, rotationAngle, isLargeArc, sweepDirection, endPoint));
		}

		public GeometryBuilder ClosePath()
		{
			this.EndPath(true);
			return this;
		}

		private void CheckPathStarted()
		{
			if (!this.startPoint.HasValue)
			{
				throw new InvalidOperationException("Path is not started. Please call StartPath method");
			}
		}

		/// <summary>
		/// A path is stored only if it has at least one segment. The start point is cleared either
		/// way, so segment calls throw until the next StartPath.
		/// </summary>
		private void EndPath(bool closePath)
		{
			if (this.segments.Count > 0)
			{
				var path = new DrawingPathGeometry(this.startPoint.Value, closePath);
				// Add copies each segment into the new path's own list, so the Clear below leaves
				// the stored path intact.
				path.Add(this.segments);
				this.geometries.Add(path);
				this.segments.Clear();
			}

			this.startPoint = null;
		}

		public GeometryBuilder AddRectangle(Vector2D location, Vector2D size, double cornerRadius = 0d)
		{
			// Ends any open path unclosed; later segment calls throw until StartPath.
			this.EndPath(false);
			this.geometries.Add(new DrawingRectangleGeometry(location, size, cornerRadius));
			return this;
		}

		public GeometryBuilder AddLine(Vector2D startPoint, Vector2D endPoint)
		{
			this.EndPath(false);
			this.geometries.Add(new DrawingLineGeometry(startPoint, endPoint));
			return this;
		}

		public GeometryBuilder AddEllipse(Vector2D location, Vector2D size)
		{
			this.EndPath(false);
			this.geometries.Add(new DrawingEllipseGeometry(location, size));
			return this;
		}
	}
}
