using System;

namespace Belrelio
{
	/// <summary>
	/// Infinite straight line through two points.
	/// </summary>
	public struct Line2D
	{
		private Vector2D point1, point2;

		public Line2D(Vector2D point1, Vector2D point2)
		{
			this.point1 = point1;
			this.point2 = point2;
		}

		public Vector2D Point1 { get { return point1; } }
		public Vector2D Point2 { get { return point2; } }

		/// <summary>
		/// Which side of the line the point lies on: 1, -1, or 0 on the line.
		/// </summary>
		public int GetSign(Vector2D point)
		{
			return Math.Sign(Vector2D.CrossProduct(point2 - point1, point - point1));
		}

		/// <summary>
		/// The line through point at right angles to line.
		/// </summary>
		public static Line2D BuildPerpendicularLine(Line2D line, Vector2D point)
		{
			var direction = line.point2 - line.point1;
			return new Line2D(point, point + new Vector2D(-direction.Y, direction.X));
		}

		/// <summary>
		/// Intersection point of two lines; parallel lines give (NaN; NaN).
		/// </summary>
		public static Vector2D Cross(Line2D line1, Line2D line2)
		{
			var d1 = line1.point2 - line1.point1;
			var d2 = line2.point2 - line2.point1;
			var denominator = Vector2D.CrossProduct(d1, d2);
			if (Math.Abs(denominator) < 1e-12)
				return new Vector2D(double.NaN, double.NaN);
			var t = Vector2D.CrossProduct(line2.point1 - line1.point1, d2) / denominator;
			return line1.point1 + d1 * t;
		}
	}
}
