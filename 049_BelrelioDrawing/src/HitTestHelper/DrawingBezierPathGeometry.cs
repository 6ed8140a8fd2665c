/*
 * Holds a path as a start point plus cubic Bezier segments only. FromPathGeometry builds one by
 * converting each segment, with CubicBezierConverter handling the shape and EndPointCollector
 * tracking where the next segment begins. Bounds, building and hit tests turn it back into a new
 * DrawingPathGeometry on every call. Apply and Clone return new instances with fresh segment
 * objects, leaving the source untouched.
 */
using Belrelio;
using Belrelio.Drawing;

using System;
using System.Collections.Generic;
using System.Linq;

namespace HitTestHelper;

public class DrawingBezierPathGeometry : DrawingGeometry
{
	public DrawingBezierPathGeometry()
	{
		// Both constructors leave Segments as an empty list. Its setter is private, so callers can
		// only modify the list in place.
		Segments = [];
	}

	public DrawingBezierPathGeometry(Vector2D startPoint, bool isClosed, bool isFilled) : this()
	{
		StartPoint = startPoint;
		IsClosed = isClosed;
		IsFilled = isFilled;
	}

	public Vector2D StartPoint { get; set; }
	public bool IsClosed { get; set; }
	public bool IsFilled { get; set; }
	public List<DrawingCubicBezierSegment> Segments { get; private set; }
	/// <summary>
	/// Each access rebuilds a full path geometry.
	/// </summary>
	public override Rectangle2D BoundingBox => ToPathGeometry().BoundingBox;

	public override void Build(DrawingGeometryBuilder builder)
	{
		builder.BuildPathGeometry( ToPathGeometry() );
	}

	public static DrawingBezierPathGeometry FromPathGeometry(DrawingPathGeometry pathGeometry)
	{
		DrawingBezierPathGeometry bezierPathGeometry = new()
		{
			StartPoint = pathGeometry.StartPoint,
			IsClosed = pathGeometry.IsClosed,
			IsFilled = pathGeometry.IsFilled,
		};

		// A segment begins where the previous one ended, so this point advances after each
		// conversion.
		Vector2D localStartPoint = pathGeometry.StartPoint;

		foreach (DrawingSegment segment in pathGeometry.Segments)
		{
			bezierPathGeometry.Segments.AddRange( CubicBezierConverter.Convert( localStartPoint, segment ) );
			localStartPoint = EndPointCollector.GetEndPoint( segment );
		}

		return bezierPathGeometry;
	}

	public void MakeComplete()
	{
		// Only a closed path with segments gets an explicit closing line. This matters when the
		// path is later treated as open.
		if (IsClosed && Segments != null && Segments.Count > 0)
		{
			Vector2D lastPoint = EndPointCollector.GetEndPoint( Segments.Last() );

			// Gaps under 1e-9 count as already closed, so no zero-length segment is added.
			if ((lastPoint - StartPoint).Length >= 1e-9)
			{
				Segments.AddRange( CubicBezierConverter.Convert( lastPoint, new DrawingLineSegment( StartPoint ) ) );
			}
		}
	}

	public DrawingBezierPathGeometry Apply(AffineTransform transform)
	{
		// Only the points are mapped, and the flags are copied unchanged.
		DrawingBezierPathGeometry bezierGeometry = new DrawingBezierPathGeometry( transform.Apply( StartPoint ), IsClosed, IsFilled );

		foreach (DrawingCubicBezierSegment segment in Segments)
		{
			bezierGeometry.Segments.Add( new DrawingCubicBezierSegment( transform.Apply( segment.ControlPoint1 ),
																		transform.Apply( segment.ControlPoint2 ),
																		transform.Apply( segment.EndPoint ) ) );
		}

		return bezierGeometry;
	}

	public DrawingPathGeometry ToPathGeometry()
	{
		DrawingPathGeometry pathGeometry = new( StartPoint, IsClosed, IsFilled );

		foreach (DrawingCubicBezierSegment segment in Segments)
		{
			pathGeometry.Add( new DrawingCubicBezierSegment( segment.ControlPoint1, segment.ControlPoint2, segment.EndPoint ) );
		}

		return pathGeometry;
	}

	public DrawingBezierPathGeometry Clone()
	{
		DrawingBezierPathGeometry bezierGeometry = new DrawingBezierPathGeometry(StartPoint, IsClosed, IsFilled);

		foreach (DrawingCubicBezierSegment segment in Segments)
		{
			bezierGeometry.Segments.Add( new DrawingCubicBezierSegment( segment.ControlPoint1,
																		segment.ControlPoint2,
																		segment.EndPoint ) );
		}

		return bezierGeometry;
	}

	public override bool HitTest(Vector2D point, double tolerance)
	{
		return ToPathGeometry().HitTest( point, tolerance );
	}

	public override bool HitTestStroke(Vector2D point, double tolerance)
	{
		return ToPathGeometry().HitTestStroke( point, tolerance );
	}

	public override bool HitTestFill(Vector2D point)
	{
		return ToPathGeometry().HitTestFill( point );
	}
}
