/*
 * Appends one DrawingSegment to a caller's SKPath and returns the point where the segment ends, so
 * callers can chain segments one after another.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    using SkiaSharp;

    public class SKSegmentBuilder : DrawingSegmentBuilder
    {
        /// <summary>
        /// Build replaces this path with the caller's before any segment is appended.
        /// </summary>
        private SKPath path = new SKPath();
        /// <summary>
        /// End point of the last appended segment; it starts as the point the caller passes in.
        /// </summary>
        private Vector2D lastPoint;

        public static Vector2D Build(DrawingSegment segment, SKPath path, Vector2D lastPoint)
        {
            var builder = new SKSegmentBuilder() { path = path, lastPoint = lastPoint};
            segment.Build(builder);
            return builder.lastPoint;
        }

        /// <summary>
        /// Skia receives no arc here. The arc is split into cubic Béziers starting from lastPoint,
        /// and lastPoint moves to the end of each piece, so the next piece begins there.
        /// </summary>
        public override void BuildArc(DrawingArcSegment arcSegment)
        {
            foreach (var bezier in DrawingUtilities.ConvertArcToBezier(lastPoint, arcSegment))
            {
                lastPoint = bezier.EndPoint;
                BuildCubicBezier(bezier);
            }
        }

        public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
        {
            path.CubicTo(GraphicsConverters.AsSKPoint(cubicBezierSegment.ControlPoint1),
                GraphicsConverters.AsSKPoint(cubicBezierSegment.ControlPoint2),
                GraphicsConverters.AsSKPoint(cubicBezierSegment.EndPoint));
            // This value is what Build hands back to the caller as the start of the next segment.
            lastPoint = cubicBezierSegment.EndPoint;
        }

        public override void BuildLine(DrawingLineSegment lineSegment)
        {
            path.LineTo(GraphicsConverters.AsSKPoint(lineSegment.EndPoint));
            lastPoint = lineSegment.EndPoint;
        }

        public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
        {
            path.QuadTo(GraphicsConverters.AsSKPoint(quadraticBezierSegment.ControlPoint), 
                GraphicsConverters.AsSKPoint(quadraticBezierSegment.EndPoint));
            lastPoint = quadraticBezierSegment.EndPoint;
        }
    }
}
