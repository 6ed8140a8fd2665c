namespace Belrelio.Drawing
{
    using Android.Graphics;

    /// <summary>
    /// Segment builder for Android
    /// </summary>
    public class AndroidSegmentBuilder : DrawingSegmentBuilder
    {
        /// <summary>
        /// State for one segment; the end point comes back so the next segment starts from there.
        /// </summary>
        private Path path;
        private Vector2D lastPoint;

        /// <summary>
        /// Build segment.
        /// </summary>
        /// <param name="segment">
        /// The segment.
        /// </param>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="lastPoint">
        /// The last point.
        /// </param>
        /// <returns>
        /// The <see cref="Vector2D"/>.
        /// </returns>
        public static Vector2D Build(DrawingSegment segment, Path path, Vector2D lastPoint)
        {
            AndroidSegmentBuilder builder = new AndroidSegmentBuilder();
            builder.path = path;
            builder.lastPoint = lastPoint;
            segment.Build(builder);
            // The caller must feed this value into the next Build, because arcs are converted from
            // the previous point.
            return builder.lastPoint;

        }

        /// <summary>
        /// Build arc
        /// </summary>
        /// <param name="arcSegment">
        /// The arc segment.
        /// </param>
        public override void BuildArc(DrawingArcSegment arcSegment)
        {
          // Android paths have no elliptical arc call here, so arcs become cubic Béziers that
          // start at the previous point.
          foreach (var segment in DrawingUtilities.ConvertArcToBezier(lastPoint, arcSegment))
            {
                BuildCubicBezier(segment);
                // Each curve starts from the end of the one before it.
                lastPoint = segment.EndPoint;
            }
        }
        
        /// <summary>
        /// Build line
        /// </summary>
        /// <param name="lineSegment">
        /// The line segment.
        /// </param>
        public override void BuildLine(DrawingLineSegment lineSegment)
        {
            path.LineTo((float)lineSegment.EndPoint.X, (float)lineSegment.EndPoint.Y);
            lastPoint = lineSegment.EndPoint;
        }

        /// <summary>
        /// Build quadratic bezier.
        /// </summary>
        /// <param name="quadraticBezierSegment">
        /// The quadratic bezier segment.
        /// </param>
        public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
        {
            path.QuadTo((float)quadraticBezierSegment.ControlPoint.X, (float)quadraticBezierSegment.ControlPoint.Y, (float)quadraticBezierSegment.EndPoint.X, (float)quadraticBezierSegment.EndPoint.Y);
            lastPoint = quadraticBezierSegment.EndPoint;
        }

        /// <summary>
        /// Build cubic bezier.
        /// </summary>
        /// <param name="cubicBezierSegment">
        /// The cubic bezier segment.
        /// </param>
        public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
        {
            path.CubicTo((float)cubicBezierSegment.ControlPoint1.X, (float)cubicBezierSegment.ControlPoint1.Y, (float)cubicBezierSegment.ControlPoint2.X, (float)cubicBezierSegment.ControlPoint2.Y, (float)cubicBezierSegment.EndPoint.X, (float)cubicBezierSegment.EndPoint.Y);
            lastPoint = cubicBezierSegment.EndPoint;
        }        
    }
}
