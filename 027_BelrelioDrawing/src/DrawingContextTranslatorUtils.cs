/*
 * Builds DrawingPathGeometry outlines for basic shapes so they can be drawn as paths. Ellipses are
 * made from four arcs, rectangles get rounded corners with a clamped radius, lines and polylines
 * stay open, and polygons are polylines marked closed and filled. Each method fixes a start point
 * in the constructor and then appends segments in clockwise order. The closed shapes pass true for
 * both constructor flags and the open ones pass false. ConvertPolygonToPath reuses the polyline
 * result and only changes IsClosed and IsFilled.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
	public static class DrawingContextTranslatorUtils
	{
		public static DrawingPathGeometry ConvertEllipseToPath(Vector2D location, Vector2D size)
		{
			var width = size.X;
			var height = size.Y;
			var middleSize = size / 2;

			// Starts at the left midpoint and uses arcs with half-size radii through the top,
			// right, bottom and back to the left midpoint; e.g. location (0,0), size (20,10)
			// visits (0,5), (10,0), (20,5), (10,10), (0,5).
			var geometry = new DrawingPathGeometry(location + new Vector2D(0, height / 2), true, true);
			geometry.AddArc(middleSize, 0, false, DrawingSweepDirection.Clockwise, location + new Vector2D(width / 2, 0));
			geometry.AddArc(middleSize, 0, false, DrawingSweepDirection.Clockwise, location + new Vector2D(width, height / 2));
			geometry.AddArc(middleSize, 0, false, DrawingSweepDirection.Clockwise, location + new Vector2D(width / 2, height));
			geometry.AddArc(middleSize, 0, false, DrawingSweepDirection.Clockwise, location + new Vector2D(0, height / 2));
			return geometry;
		}

		public static DrawingPathGeometry ConvertRectangleToPath(Vector2D location, Vector2D size, double cornerRadius)
		{
			var width = size.X;
			var height = size.Y;
			// The radius is clamped to half the shorter side so opposite corners never overlap;
			// e.g. size (40,10) with cornerRadius 8 uses 5.
			var correctedRadius = MathUtilities.Min(cornerRadius, width / 2, height / 2);
			var correctedRadiusSize = new Vector2D(correctedRadius, correctedRadius);

			// Runs top edge, top-right corner, right edge and so on clockwise back to the start;
			// with radius 0 each arc shrinks to a corner point.
			var geometry = new DrawingPathGeometry(location + new Vector2D(correctedRadius, 0), true, true);
			geometry.AddLine(location + new Vector2D(width - correctedRadius, 0));
			geometry.AddArc(correctedRadiusSize, 0, false, DrawingSweepDirection.Clockwise, location + new Vector2D(width, correctedRadius));
			geometry.AddLine(location + new Vector2D(width, height - correctedRadius));
			geometry.AddArc(correctedRadiusSize, 0, false, DrawingSweepDirection.Clockwise, location + new Vector2D(width - correctedRadius, height));
			geometry.AddLine(location + new Vector2D(correctedRadius, height));
			geometry.AddArc(correctedRadiusSize, 0, false, DrawingSweepDirection.Clockwise, location + new Vector2D(0, height - correctedRadius));
			geometry.AddLine(location + new Vector2D(0, correctedRadius));
			geometry.AddArc(correctedRadiusSize, 0, false, DrawingSweepDirection.Clockwise, location + new Vector2D(correctedRadius, 0));
			return geometry;
		}

		public static DrawingPathGeometry ConvertLineToPath(Vector2D startPoint, Vector2D endPoint)
		{
			var geometry = new DrawingPathGeometry(startPoint, false, false);
			geometry.AddLine(endPoint);
			return geometry;
		}

		public static DrawingPathGeometry ConvertPolylineToPath(IEnumerable<Vector2D> points)
		{
			// Null or empty input gives a geometry with only a start point at Vector2D.Empty and
			// no segments.
			var pointsArray = points == null ? null : points.ToArray();
			if (pointsArray == null || pointsArray.Length == 0)
			{
				return new DrawingPathGeometry(Vector2D.Empty, false, false);
			}
			// The first point becomes the start, and each later point adds one straight segment.
			var geometry = new DrawingPathGeometry(pointsArray[0], false, false);
			for (int i = 1; i < pointsArray.Length; i++)
			{
				geometry.AddLine(pointsArray[i]);
			}
			return geometry;
		}

		public static DrawingPathGeometry ConvertPolygonToPath(IEnumerable<Vector2D> points)
		{
			// A null or empty point set still gives the empty geometry, here marked closed and
			// filled.
			var geometry = ConvertPolylineToPath(points);
			geometry.IsClosed = true;
			geometry.IsFilled = true;
			return geometry;
		}
	}
}
