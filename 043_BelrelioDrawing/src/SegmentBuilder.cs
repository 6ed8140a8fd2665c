/*
 * Adds one DrawingSegment to an SKPath by visiting it, and tracks the current point so the caller
 * can pass it to the next segment. Build creates a new builder for each segment, seeded with the
 * caller's current point, and returns the updated point once the segment is added.
 */
using SkiaSharp;

namespace Belrelio.Drawing
{
    public class SegmentBuilder : DrawingSegmentBuilder
    {

        SKPath path;
        /// <summary>
        /// This is the path's current point. Lines and curves only overwrite it, but arc conversion
        /// needs it as the arc's start.
        /// </summary>
        Vector2D lastPoint;

        public static Vector2D Build(DrawingSegment segment, SKPath path, Vector2D lastPoint) {
            SegmentBuilder builder = new SegmentBuilder();
            builder.path = path;
            builder.lastPoint = lastPoint;
            segment.Build(builder);

            return builder.lastPoint;
        }

        public override void BuildArc(DrawingArcSegment arcSegment)
        {
            // Arcs are approximated as a chain of cubic Béziers starting from the current point,
            // with each cubic's end becoming the next one's start.
            foreach(DrawingCubicBezierSegment segment in DrawingUtilities.ConvertArcToBezier(lastPoint, arcSegment))
            {
                BuildCubicBezier(segment);
                lastPoint = segment.EndPoint;
            }
        }

        public override void BuildLine(DrawingLineSegment lineSegment)
        {
            // SKPath has its own current point, so only the end point is passed, and lastPoint is
            // updated to match.
            path.LineTo((float)lineSegment.EndPoint.X, (float)lineSegment.EndPoint.Y);
            lastPoint = lineSegment.EndPoint;
        }

        public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
        {
            path.QuadTo((float)quadraticBezierSegment.ControlPoint.X, (float)quadraticBezierSegment.ControlPoint.Y, (float)quadraticBezierSegment.EndPoint.X, (float)quadraticBezierSegment.EndPoint.Y);
            lastPoint = quadraticBezierSegment.EndPoint;
        }

        public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
        {
            path.CubicTo((float)cubicBezierSegment.ControlPoint1.X, (float)cubicBezierSegment.ControlPoint1.Y, (float)cubicBezierSegment.ControlPoint2.X, (float)cubicBezierSegment.ControlPoint2.Y, (float)cubicBezierSegment.EndPoint.X, (float)cubicBezierSegment.EndPoint.Y);
            lastPoint = cubicBezierSegment.EndPoint;

        }
    }
}
