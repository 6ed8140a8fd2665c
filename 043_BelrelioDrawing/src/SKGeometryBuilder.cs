/*
 * Turns a DrawingGeometry tree into a single SKPath. geometry.Build calls back into the builder:
 * groups recurse with a new builder on the same path, and each path geometry becomes a contour
 * whose segments SKSegmentBuilder appends in order.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    using SkiaSharp;

    public class SKGeometryBuilder : DrawingGeometryBuilderBase
    {
        private SKPath path;

        public static SKPath BuildGeometry(DrawingGeometry geometry)
        {
            var path = new SKPath();
            BuildGeometry(geometry, path);
            return path;
        }

        private static void BuildGeometry(DrawingGeometry geometry, SKPath path)
        {
            SKGeometryBuilder builder = new SKGeometryBuilder(path);
            geometry.Build(builder);
        }

        public SKGeometryBuilder(SKPath path)
        {
            this.path = path;
        }

        /// <summary>
        /// Every subgeometry is written into the same path, so all of the group's contours end up
        /// in one SKPath.
        /// </summary>
        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            foreach (DrawingGeometry innerGeometry in geometryGroup.SubGeometrys)
            {
                BuildGeometry(innerGeometry, path);
            }
        }

        /// <summary>
        /// Each segment returns its end point, which is fed in as the start of the next segment,
        /// because arc conversion needs the point it starts from.
        /// </summary>
        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            path.MoveTo((float)pathGeometry.StartPoint.X, (float)pathGeometry.StartPoint.Y);
            Vector2D lastPoint = pathGeometry.StartPoint;
            foreach (DrawingSegment segment in pathGeometry.Segments)
            {
                lastPoint = SKSegmentBuilder.Build(segment, path, lastPoint);

            }
            if (pathGeometry.IsClosed)
                path.Close();
        }
    }
}
