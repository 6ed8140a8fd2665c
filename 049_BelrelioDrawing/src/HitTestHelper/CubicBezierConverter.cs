/*
 * Turns one drawing segment into cubic Bezier segments, given the point where it starts, since
 * segments store only their end. Convert makes a fresh converter per call. The segment's Build
 * then dispatches to the matching Build method, which appends to the result list.
 */
using Belrelio;
using Belrelio.Drawing;

using System;
using System.Collections.Generic;

namespace HitTestHelper;

public class CubicBezierConverter : DrawingSegmentBuilder
{
	private CubicBezierConverter()
	{
		resultSegments = [];
	}

	private Vector2D start;
	private readonly List<DrawingCubicBezierSegment> resultSegments;

	public static List<DrawingCubicBezierSegment> Convert(Vector2D startPoint, DrawingSegment segment)
	{
		CubicBezierConverter converter = new() { start = startPoint };
		segment.Build( converter );

		return converter.resultSegments;
	}

	public override void BuildArc(DrawingArcSegment arcSegment)
	{
		// An arc may come back as several cubic segments.
		resultSegments.AddRange( DrawingUtilities.ConvertArcToBezier( start, arcSegment ) );
	}

	public override void BuildLine(DrawingLineSegment lineSegment)
	{
		Vector2D end = lineSegment.EndPoint;

		// A line becomes a cubic with its controls at the thirds. The line (0,0)→(3,0) gets
		// controls (1,0) and (2,0).
		resultSegments.Add( new( start + (end - start) / 3, end + (start - end) / 3, end ) );
	}

	public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
	{
		Vector2D control = quadraticBezierSegment.ControlPoint;
		Vector2D end = quadraticBezierSegment.EndPoint;

		// Exact degree elevation: each control lies two thirds of the way from an endpoint toward
		// the quadratic control.
		resultSegments.Add( new( start + (2d / 3d) * (control - start), end + (2d / 3d) * (control - end), end ) );
	}

	public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
	{
		resultSegments.Add( new( cubicBezierSegment.ControlPoint1, cubicBezierSegment.ControlPoint2, cubicBezierSegment.EndPoint ) );
	}
}
