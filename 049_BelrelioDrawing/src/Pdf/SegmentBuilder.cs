/*
 * Converts one drawing segment into Path operations through double dispatch. Build sets up a fresh
 * builder with the path and the previous end point. The segment then calls the matching Build
 * method, and Build returns the new end point so the caller can chain segments. Lines and Bézier
 * segments map one to one, while arcs become a run of cubic curves.
 */
namespace Belrelio.Drawing.Pdf
{
    public class SegmentBuilder : DrawingSegmentBuilder
    {
        private Path path;
        private Vector2D lastPoint;

        /// <summary>
        /// Построить кривую по сегменту контура
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="path"></param>
        /// <param name="lastPoint"></param>
        /// <returns></returns>
        public static Vector2D Build(DrawingSegment segment, Path path, Vector2D lastPoint)
        {
            var builder = new SegmentBuilder();
            builder.path = path;
            builder.lastPoint = lastPoint;
            segment.Build(builder);
            return builder.lastPoint;
        }

        public override void BuildArc(DrawingArcSegment arcSegment)
        {
            // An arc segment carries no start point of its own, so the tracked lastPoint is passed
            // to the converter. Each resulting cubic then moves lastPoint forward.
            foreach (var segment in DrawingUtilities.ConvertArcToBezier(lastPoint, arcSegment))
            {
                BuildCubicBezier(segment);
                lastPoint = segment.EndPoint;
            }
        }

        public override void BuildLine(DrawingLineSegment lineSegment)
        {
            path.AddLineToPoint(lineSegment.EndPoint);
            lastPoint = lineSegment.EndPoint;
        }

        public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
        {
            path.AddQuadCurveToPoint(quadraticBezierSegment.ControlPoint, quadraticBezierSegment.EndPoint);
            lastPoint = quadraticBezierSegment.EndPoint;
        }

        public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
        {
            path.AddCurveToPoint(cubicBezierSegment.ControlPoint1, cubicBezierSegment.ControlPoint2, cubicBezierSegment.EndPoint);
            lastPoint = cubicBezierSegment.EndPoint;
        }
    }
}
