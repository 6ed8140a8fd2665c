/*
 * Appends one drawing segment to an SKPath through the segment's callback into this builder,
 * converting double coordinates to float. Build creates a short-lived builder seeded with the
 * current point, lets the segment call the matching method, and returns the updated end point so
 * the caller can chain segments.
 */
namespace Belrelio.Drawing.Skia
{
    using SkiaSharp;

    public class SegmentBuilder : DrawingSegmentBuilder
    {
        SKPath path;
        Vector2D lastPoint;

        public static Vector2D Build(DrawingSegment segment, SKPath path, Vector2D lastPoint)
        {
            var sb = new SegmentBuilder();
            sb.path = path;
            sb.lastPoint = lastPoint;
            segment.Build(sb);
            return sb.lastPoint;
        }

        public override void BuildArc(DrawingArcSegment arcSegment)
        {
            // Generate arcs in our code
            foreach (var bezierSegment in DrawingUtilities.ConvertArcToBezier(lastPoint, arcSegment))
            {
                // The arc conversion starts from lastPoint, which is why Build must receive the
                // correct current point; the cubic pieces are appended in order, each ending where
                // the next begins.
                BuildCubicBezier(bezierSegment);
                lastPoint = bezierSegment.EndPoint;
            }
        }

        public override void BuildLine(DrawingLineSegment lineSegment)
        {
            // Skia starts lines and curves at the path's current point, so only the end and
            // control points are passed; recording the end keeps a following arc's start correct.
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
