/*
 * Transforms path segments one at a time, collecting the copies in Results in input order. point
 * tracks the current end point in untransformed coordinates, because converting an arc needs the
 * position it starts from.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class TransformSegmentBuilder : DrawingSegmentBuilder
    {
        public List<DrawingSegment> Results = new List<DrawingSegment>();

        private AffineTransform transform;
        private Vector2D point;

        public TransformSegmentBuilder(AffineTransform transform, Vector2D point)
        {
            this.transform = transform;
            this.point = point;
        }

        /// <summary>
        /// Arcs are never transformed directly. They are split from the current point into segments
        /// by ConvertArcToBezier, and each piece is fed back through this builder.
        /// </summary>
        public override void BuildArc(DrawingArcSegment arcSegment)
        {
            var segments = DrawingUtilities.ConvertArcToBezier(point, arcSegment);
            foreach (var segment in segments)
            {
                segment.Build(this);
            }
        }

        public override void BuildCubicBezier(DrawingCubicBezierSegment segment)
        {
            Results.Add(new DrawingCubicBezierSegment(transform.Apply(segment.ControlPoint1), transform.Apply(segment.ControlPoint2), transform.Apply(segment.EndPoint)));
            // The untransformed end point is kept, since later arcs are converted before
            // transforming.
            this.point = segment.EndPoint;
        }

        public override void BuildLine(DrawingLineSegment lineSegment)
        {
            Results.Add(new DrawingLineSegment(transform.Apply(lineSegment.EndPoint)));
            this.point = lineSegment.EndPoint;
        }

        public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment segment)
        {
            Results.Add(new DrawingQuadraticBezierSegment(transform.Apply(segment.ControlPoint), transform.Apply(segment.EndPoint)));
            this.point = segment.EndPoint;
        }
    }
}
