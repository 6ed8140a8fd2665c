/*
 * Holds the control and end points of a quadratic Bézier path segment and passes itself to a
 * DrawingSegmentBuilder in Build, so each builder draws it its own way.
 */
using System.Diagnostics.CodeAnalysis;

namespace Belrelio.Drawing
{
	public class DrawingQuadraticBezierSegment : DrawingSegment
	{
		public DrawingQuadraticBezierSegment(Vector2D controlPoint, Vector2D endPoint)
		{
			ControlPoint = controlPoint;
			EndPoint = endPoint;
		}

		public Vector2D ControlPoint { get; set; }
		public Vector2D EndPoint { get; set; }

		public override void Build(DrawingSegmentBuilder builder)
		{
			builder.BuildQuadraticBezier(this);
		}

		public override int GetHashCode()
		{
			// Multiplies the control point's hash by 397 before XOR, so swapping the two points
			// usually changes the hash.
			return ControlPoint.GetHashCode() * 397 ^ EndPoint.GetHashCode();
		}
	}
}
