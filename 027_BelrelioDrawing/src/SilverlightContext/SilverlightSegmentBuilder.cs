/*
 * Converts each DrawingSegment into the matching Silverlight PathSegment. BuildSegment passes a
 * fresh builder to the segment, and the override that runs stores its result in builtSegment.
 * BuildSegment then returns that result, or null if no override runs. Segments carry only their
 * end and control points, because the enclosing path figure supplies the start.
 */
#region Using Directives

using System.Windows.Media;
#endregion

namespace Belrelio.Drawing.SilverlightContext {
	public class SilverlightSegmentBuilder : DrawingSegmentBuilder {
		private PathSegment builtSegment;

		public static PathSegment BuildSegment(DrawingSegment segment) {
			SilverlightSegmentBuilder builder = new SilverlightSegmentBuilder();
			segment.Build(builder);
			return builder.builtSegment;
		}

		/// <summary>
		/// Size holds the two arc radii.
		/// </summary>
		public override void BuildArc(DrawingArcSegment arcSegment) {
			builtSegment = new ArcSegment {
				IsLargeArc = arcSegment.IsLargeArc,
				Point = arcSegment.EndPoint,
				RotationAngle = arcSegment.RotationAngle,
				SweepDirection = TranslateSweepDirection(arcSegment.SweepDirection),
				Size = arcSegment.Size
			};
		}

		public override void BuildLine(DrawingLineSegment lineSegment) {
			builtSegment = new LineSegment {
				Point = lineSegment.EndPoint
			};
		}

		public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment) {
			builtSegment = new QuadraticBezierSegment {
				Point1 = quadraticBezierSegment.ControlPoint,
				Point2 = quadraticBezierSegment.EndPoint
			};
		}

		public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment) {
			builtSegment = new BezierSegment {
				Point1 = cubicBezierSegment.ControlPoint1,
				Point2 = cubicBezierSegment.ControlPoint2,
				Point3 = cubicBezierSegment.EndPoint
			};
		}

		/// <summary>
		/// Any value other than Clockwise maps to Counterclockwise.
		/// </summary>
		private static SweepDirection TranslateSweepDirection(DrawingSweepDirection drawingSweepDirection) {
			return (drawingSweepDirection == DrawingSweepDirection.Clockwise) ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;
		}
	}
}
