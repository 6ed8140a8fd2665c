/*
 * Path segment kinds pass themselves to a DrawingSegmentBuilder through Build, so a builder reacts
 * to each kind without type checks. The cubic and arc segments derive their hash codes from every
 * stored value. The sketch translator in this document seeds its jitter from those hashes, so
 * equal segments get equal wobble.
 */
using Belrelio;

namespace Belrelio.Drawing
{
	public abstract class DrawingSegment
	{
		public abstract void Build(DrawingSegmentBuilder builder);
	}

	public class DrawingCubicBezierSegment : DrawingSegment
	{
		public DrawingCubicBezierSegment(Vector2D controlPoint1, Vector2D controlPoint2, Vector2D endPoint)
		{
			ControlPoint1 = controlPoint1;
			ControlPoint2 = controlPoint2;
			EndPoint = endPoint;
		}
		public Vector2D ControlPoint1 { get; set; }
		public Vector2D ControlPoint2 { get; set; }
		public Vector2D EndPoint { get; set; }

		public override void Build(DrawingSegmentBuilder builder)
		{
			builder.BuildCubicBezier(this);
		}

		public override int GetHashCode()
		{
			int hash = ControlPoint1.GetHashCode();
			// Each step multiplies by the odd constant 397 before the XOR, so earlier fields are
			// spread out and swapped control points usually give different hashes; * binds tighter
			// than ^.
			hash = hash * 397 ^ ControlPoint2.GetHashCode();
			hash = hash * 397 ^ EndPoint.GetHashCode();
			return hash;
		}
	}

	public class DrawingArcSegment : DrawingSegment
	{
		public DrawingArcSegment() { }
		public DrawingArcSegment(Vector2D size, double rotationAngle, bool isLargeArc, DrawingSweepDirection sweepDirection, Vector2D endPoint)
		{
			Size = size;
			RotationAngle = rotationAngle;
			IsLargeArc = isLargeArc;
			SweepDirection = sweepDirection;
			EndPoint = endPoint;
		}

		/// <summary>
		/// Takes integer flags: any nonzero isLargeArc means a large arc, a nonzero sweepDirection
		/// means Clockwise and zero means Counterclockwise. For example, flags (1, 0) give a large
		/// counterclockwise arc.
		/// </summary>
		public DrawingArcSegment(Vector2D size, double rotationAngle, int isLargeArc, int sweepDirection, Vector2D endPoint)
			: this(size, rotationAngle, isLargeArc != 0, sweepDirection != 0 ? DrawingSweepDirection.Clockwise : DrawingSweepDirection.Counterclockwise, endPoint) { }
		public Vector2D Size { get; set; }
		public double RotationAngle { get; set; }
		public bool IsLargeArc { get; set; }
		public DrawingSweepDirection SweepDirection { get; set; }
		public Vector2D EndPoint { get; set; }
		public override void Build(DrawingSegmentBuilder builder)
		{
			builder.BuildArc(this);
		}

		public override int GetHashCode()
		{
			int hash = Size.GetHashCode();
			hash = hash * 397 ^ RotationAngle.GetHashCode();
			hash = hash * 397 ^ IsLargeArc.GetHashCode();
			hash = hash * 397 ^ SweepDirection.GetHashCode();
			hash = hash * 397 ^ EndPoint.GetHashCode();
			return hash;
		}
	}
}
