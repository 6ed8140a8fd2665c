/*
 * Converts one path segment into an absolute SVG path command: BuildSegment lets the segment call
 * the matching Build* override, which stores its text in builtSegment, and returns that text. The
 * segment's start is implied by the previous command, so only control and end points are written.
 */
namespace Belrelio.Drawing
{
	public class SvgSegmentBuilder : DrawingSegmentBuilder
	{
		/// <summary>
		/// Stays null until a Build* override runs.
		/// </summary>
		private string builtSegment;

		public static string BuildSegment(DrawingSegment segment)
		{
			var builder = new SvgSegmentBuilder();
			segment.Build(builder);
			return builder.builtSegment;
		}

		/// <summary>
		/// Radii, x-axis rotation, the two flags and the end point follow SVG's arc order: radii
		/// (5,5), rotation 0, small arc, clockwise and end (10,0) give "A 5,5 0 0,1 10,0".
		/// </summary>
		public override void BuildArc(DrawingArcSegment arcSegment)
		{
			var sizeX = SvgDrawingContext.GetFormatDouble(arcSegment.Size.X);
			var sizeY = SvgDrawingContext.GetFormatDouble(arcSegment.Size.Y);
			var rotationAngle = SvgDrawingContext.GetFormatDouble(arcSegment.RotationAngle);
			var largeArc = TranslateLargeArc(arcSegment.IsLargeArc);
			var sweepFlag = TranslateSweepDirection(arcSegment.SweepDirection);
			var pointX = SvgDrawingContext.GetFormatDouble(arcSegment.EndPoint.X);
			var pointY = SvgDrawingContext.GetFormatDouble(arcSegment.EndPoint.Y);

			builtSegment = $"A {sizeX},{sizeY} {rotationAngle} {largeArc},{sweepFlag} {pointX},{pointY}";
		}

		public override void BuildLine(DrawingLineSegment lineSegment)
		{
			var lineX = SvgDrawingContext.GetFormatDouble(lineSegment.EndPoint.X);
			var lineY = SvgDrawingContext.GetFormatDouble(lineSegment.EndPoint.Y);

			builtSegment =  $"L {lineX},{lineY}";
		}

		/// <summary>
		/// Control point (5,10) and end (10,0) give "Q 5,10 10,0".
		/// </summary>
		public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
		{
			var controlX = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.ControlPoint.X);
			var controlY = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.ControlPoint.Y);
			var pointX = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.EndPoint.X);
			var pointY = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.EndPoint.Y);

			builtSegment = $"Q {controlX},{controlY} {pointX},{pointY}";
		}

		public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
		{
			var controlX1 = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint1.X);
			var controlY1 = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint1.Y);
			var controlX2 = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint2.X);
			var controlY2 = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint2.Y);
			var pointX = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.EndPoint.X);
			var pointY = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.EndPoint.Y);

			builtSegment = $"C {controlX1},{controlY1} {controlX2},{controlY2} {pointX},{pointY}";
		}

		/// <summary>
		/// Clockwise is flag 1; any other direction is 0.
		/// </summary>
		private static string TranslateSweepDirection(DrawingSweepDirection drawingSweepDirection)
		{
			switch (drawingSweepDirection)
			{
				case DrawingSweepDirection.Clockwise:
					return "1";

				default:
					return "0";
			}
		}

		private static string TranslateLargeArc(bool isLargeArc)
		{
			return isLargeArc?"1":"0";
		}
	}
}
