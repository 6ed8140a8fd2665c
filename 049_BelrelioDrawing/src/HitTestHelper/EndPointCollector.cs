/*
 * Reads a segment's end point through builder dispatch, whatever kind of segment it is.
 * GetEndPoints lists the start point followed by each segment's end, so n segments yield n+1
 * points.
 */
using Belrelio;
using Belrelio.Drawing;

using System.Collections.Generic;
using System.Linq;

namespace HitTestHelper;

public class EndPointCollector : DrawingSegmentBuilder
{
	private EndPointCollector()
	{

	}

	private Vector2D endPoint;

	public static Vector2D GetEndPoint(DrawingSegment segment)
	{
		EndPointCollector endPointCollector = new();
		segment.Build( endPointCollector );

		return endPointCollector.endPoint;
	}

	public static List<Vector2D> GetEndPoints(DrawingPathGeometry pathGeometry)
	{
		// The start point comes first, since segments do not store their own start.
		List<Vector2D> endPoints = [pathGeometry.StartPoint];

		endPoints.AddRange( pathGeometry.Segments.Select( GetEndPoint ) );

		return endPoints;
	}

	public static List<Vector2D> GetEndPoints(DrawingBezierPathGeometry pathGeometry)
	{
		List<Vector2D> endPoints = [pathGeometry.StartPoint];

		endPoints.AddRange( pathGeometry.Segments.Select( GetEndPoint ) );

		return endPoints;
	}

	public override void BuildArc(DrawingArcSegment arcSegment)
	{
		endPoint = arcSegment.EndPoint;
	}

	public override void BuildLine(DrawingLineSegment lineSegment)
	{
		endPoint = lineSegment.EndPoint;
	}

	public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
	{
		endPoint = quadraticBezierSegment.EndPoint;
	}

	public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
	{
		endPoint = cubicBezierSegment.EndPoint;
	}
}
