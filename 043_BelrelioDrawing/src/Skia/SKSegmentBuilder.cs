/*
 * Turns drawing segments into SkiaSharp path commands appended to a caller's SKPath. Build wraps
 * the path and the current point in a builder and lets the segment call back the matching Build
 * method. It then returns the new end point so the next segment can start from it.
 */
using Belrelio.Drawing;
using SkiaSharp;

namespace Belrelio.Drawing.Skia
{
	public class SKSegmentBuilder : DrawingSegmentBuilder
	{
		public static Vector2D Build (DrawingSegment segment, SKPath path, Vector2D lastPoint)
		{
			SKSegmentBuilder builder = new SKSegmentBuilder () { path = path, lastPoint = lastPoint };
			segment.Build(builder);
			return builder.lastPoint;
		}
		private SKPath path = new SKPath ();
		private Vector2D lastPoint;

		public override void BuildArc (DrawingArcSegment arcSegment)
		{
			// Arcs are split into cubic curves that start at the current point, and each curve
			// moves the point on to its end.
			foreach (DrawingCubicBezierSegment a in DrawingUtilities.ConvertArcToBezier(lastPoint, arcSegment))
			{
				lastPoint = a.EndPoint;
				BuildCubicBezier(a);
			}
		}

		public override void BuildCubicBezier (DrawingCubicBezierSegment cubicBezierSegment)
		{
			path.CubicTo(cubicBezierSegment.ControlPoint1.AsSKPoint(), cubicBezierSegment.ControlPoint2.AsSKPoint(), cubicBezierSegment.EndPoint.AsSKPoint());
			lastPoint = cubicBezierSegment.EndPoint;
		}

		public override void BuildLine (DrawingLineSegment lineSegment)
		{
			path.LineTo(lineSegment.EndPoint.AsSKPoint());
			lastPoint = lineSegment.EndPoint;
		}

		public override void BuildQuadraticBezier (DrawingQuadraticBezierSegment quadraticBezierSegment)
		{
			path.QuadTo(quadraticBezierSegment.ControlPoint.AsSKPoint(), quadraticBezierSegment.EndPoint.AsSKPoint());
			lastPoint = quadraticBezierSegment.EndPoint;
		}
	}
}
