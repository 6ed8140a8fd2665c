/*
 * Converts a drawing segment into a Silverlight PathSegment. BuildSegment makes a new builder, the
 * segment calls the Build method for its kind, and that method stores the converted segment to
 * return. Points and sizes go through AsPoint and AsSize. A segment holds only its end and control
 * points, so its start is wherever the path stands before it.
 */
namespace Belrelio.Drawing
{
	using Media = System.Windows.Media;

	public class SilverlightSegmentBuilder: DrawingSegmentBuilder
	{
		Media.PathSegment builtSegment;

		public static Media.PathSegment BuildSegment(DrawingSegment segment)
		{
			var builder = new SilverlightSegmentBuilder();
			segment.Build(builder);
			return builder.builtSegment;
		}

		#region DrawingSegmentBuilder implementation

		public override void BuildArc(DrawingArcSegment arcSegment)
		{
			builtSegment = new Media.ArcSegment {
				IsLargeArc = arcSegment.IsLargeArc,
				Point = arcSegment.EndPoint.AsPoint(),
				RotationAngle = arcSegment.RotationAngle,
				SweepDirection = TranslateSweepDirection(arcSegment.SweepDirection),
				Size = arcSegment.Size.AsSize()
			};
		}

		public override void BuildLine(DrawingLineSegment lineSegment)
		{
			builtSegment = new Media.LineSegment {
				Point = lineSegment.EndPoint.AsPoint()
			};
		}

		public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
		{
			// The control point maps to Point1 and the end to Point2. The cubic case below puts
			// the second control point in Point2 and the end in Point3.
			builtSegment = new Media.QuadraticBezierSegment {
				Point1 = quadraticBezierSegment.ControlPoint.AsPoint(),
				Point2 = quadraticBezierSegment.EndPoint.AsPoint()
			};
		}

		public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
		{
			builtSegment = new Media.BezierSegment {
				Point1 = cubicBezierSegment.ControlPoint1.AsPoint(),
				Point2 = cubicBezierSegment.ControlPoint2.AsPoint(),
				Point3 = cubicBezierSegment.EndPoint.AsPoint()
			};
		}
		#endregion

		static Media.SweepDirection TranslateSweepDirection(DrawingSweepDirection drawingSweepDirection)
		{
			// Only Clockwise maps to clockwise, and any other value becomes counterclockwise.
			return drawingSweepDirection == DrawingSweepDirection.Clockwise
				? Media.SweepDirection.Clockwise
				: Media.SweepDirection.Counterclockwise;
		}
	}
}
