/*
 * Replays a DrawingSegment onto an Android Path through the DrawingSegmentBuilder visitor. Build
 * hands the segment this builder, the matching Build method appends a line, a quadratic curve or a
 * cubic curve, and the segment's end point is returned so the caller can pass it in as lastPoint
 * for the next segment.
 */
namespace Belrelio.Drawing
{
using AB = Android.Graphics;
public class SegmentBuilder : DrawingSegmentBuilder
{
  private AB.Path path;
  private Vector2D lastPoint;
  /// <summary>
  /// The path's current point must already equal lastPoint, because LineTo, QuadTo and CubicTo all
  /// draw from the path's current point.
  /// </summary>
  public static Vector2D Build(DrawingSegment segment, AB.Path path, Vector2D lastPoint)
  {
    var builder = new SegmentBuilder();
    builder.path = path;
    builder.lastPoint = lastPoint;
    segment.Build(builder);
    return builder.lastPoint;
  }
  public override void BuildArc(DrawingArcSegment arcSegment)
  {
    // Arcs are split into cubic Béziers that start at lastPoint; updating lastPoint after each
    // piece makes every following piece start at the end of the one before it.
    foreach (var b in DrawingUtilities.ConvertArcToBezier(lastPoint, arcSegment))
    {
      BuildCubicBezier(b);
      lastPoint = b.EndPoint;
    }
  }
  public override void BuildLine(DrawingLineSegment lineSegment)
  {
    path.LineTo((float)lineSegment.EndPoint.X, (float)lineSegment.EndPoint.Y);
    lastPoint = lineSegment.EndPoint;
  }
  public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
  {
    path.QuadTo((float)quadraticBezierSegment.ControlPoint.X,
      (float)quadraticBezierSegment.ControlPoint.Y,
      (float)quadraticBezierSegment.EndPoint.X,
      (float)quadraticBezierSegment.EndPoint.Y);
    lastPoint = quadraticBezierSegment.EndPoint;
  }
  public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
  {
    path.CubicTo((float)cubicBezierSegment.ControlPoint1.X,
      (float)cubicBezierSegment.ControlPoint1.Y,
      (float)cubicBezierSegment.ControlPoint2.X,
      (float)cubicBezierSegment.ControlPoint2.Y,
      (float)cubicBezierSegment.EndPoint.X,
      (float)cubicBezierSegment.EndPoint.Y);
    lastPoint = cubicBezierSegment.EndPoint;
  }
}
}
