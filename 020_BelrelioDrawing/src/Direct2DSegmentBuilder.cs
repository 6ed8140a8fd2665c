/*
 * Translates library-neutral path segments into Direct2D geometry-sink calls. Build wraps a sink
 * in a builder and passes it to segment.Build, so the segment itself chooses which Build override
 * runs. Each override converts points, sizes and angles through Direct2DConverter and appends one
 * segment to the sink. Only end and control points are handed over, because a Direct2D sink starts
 * each segment at the current point of the open figure. Segments must therefore arrive in path
 * order, inside a figure that has already been begun.
 */
using SharpDX;
using SharpDX.Direct2D1;

namespace Belrelio.Drawing
{
	public class Direct2DSegmentBuilder : DrawingSegmentBuilder
	{
		private readonly GeometrySink sink;

		public Direct2DSegmentBuilder(GeometrySink sink)
		{
			this.sink = sink;
		}

		/// <summary>
		/// Makes a throwaway builder for each call, so one segment can be emitted without keeping a
		/// builder instance around.
		/// </summary>
		public static void Build(GeometrySink sink, DrawingSegment segment)
		{
			var builder = new Direct2DSegmentBuilder(sink);
			segment.Build(builder);
		}

		public override void BuildArc(DrawingArcSegment drawingArcSegment)
		{
			sink.AddArc(ConvertArc(drawingArcSegment));
		}

		public override void BuildLine(DrawingLineSegment drawingLineSegment)
		{
			// A line needs only its end point, since Direct2D draws it from the sink's current
			// point.
			sink.AddLine(Direct2DConverter.ConvertPoint(drawingLineSegment.EndPoint));
		}

		public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment drawingQuadraticBezierSegment)
		{
			sink.AddQuadraticBezier(ConvertQuadraticBezier(drawingQuadraticBezierSegment));
		}

		public override void BuildCubicBezier(DrawingCubicBezierSegment drawingCubicBezierSegment)
		{
			sink.AddBezier(ConvertCubicBezier(drawingCubicBezierSegment));
		}

		/// <summary>
		/// Direct2D arcs are defined by their end points: Size gives the ellipse radii, and the
		/// large-arc and sweep flags pick one of the candidate arcs through the two points.
		/// </summary>
		private ArcSegment ConvertArc(DrawingArcSegment segment)
		{
			return new ArcSegment
			{
				ArcSize = Direct2DConverter.ConvertIsLargeArc(segment.IsLargeArc),
				Point = Direct2DConverter.ConvertPoint(segment.EndPoint),
				SweepDirection = Direct2DConverter.ConvertSweepDirection(segment.SweepDirection),
				Size = Direct2DConverter.ConvertSize(segment.Size),
				RotationAngle = (float)segment.RotationAngle,
			};
		}

		private QuadraticBezierSegment ConvertQuadraticBezier(DrawingQuadraticBezierSegment segment)
		{
			return new QuadraticBezierSegment
			{
				Point1 = Direct2DConverter.ConvertPoint(segment.ControlPoint),
				Point2 = Direct2DConverter.ConvertPoint(segment.EndPoint),
			};
		}

		/// <summary>
		/// For a cubic curve, Point1 and Point2 are the control points and Point3 is the end point.
		/// </summary>
		private  BezierSegment ConvertCubicBezier(DrawingCubicBezierSegment segment)
		{
			return new BezierSegment
			{
				Point1 = Direct2DConverter.ConvertPoint(segment.ControlPoint1),
				Point2 = Direct2DConverter.ConvertPoint(segment.ControlPoint2),
				Point3 = Direct2DConverter.ConvertPoint(segment.EndPoint),
			};
		}
	}
}
