/*
 * Turns a DrawingGeometry into a SkiaSharp SKPath by acting as the builder the geometry calls back
 * into. Groups recurse into the same path, and a path geometry moves to its start point, hands
 * each segment to SKSegmentBuilder, and closes the figure when flagged.
 */
namespace Belrelio.Drawing.Skia
{
    using SkiaSharp;

    public class SKGeometryBuilder : DrawingGeometryBuilderBase
    {
        SKPath path;

        /// <summary>
        /// The returned SKPath is new and owned by the caller.
        /// </summary>
        public static SKPath BuildGeometry(DrawingGeometry geometry)
        {
            var path = new SKPath();
            BuildGeometry(geometry, path);
            return path;
        }

        private static void BuildGeometry(DrawingGeometry geometry, SKPath path)
        {
            var builder = new SKGeometryBuilder(path);
            geometry.Build(builder);
        }

        public SKGeometryBuilder(SKPath path)
        {
            this.path = path;
        }

        /// <summary>
        /// Each subgeometry gets its own builder over the same path, so all figures accumulate in
        /// one SKPath.
        /// </summary>
        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            foreach (var geom in geometryGroup.SubGeometrys)
            {
                BuildGeometry(geom, path);
            }
        }

        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            path.MoveTo((float)pathGeometry.StartPoint.X, (float)pathGeometry.StartPoint.Y);
            var renderer = pathGeometry.StartPoint;

            // The value each segment build returns is passed on as the starting point for the next
            // segment.
            foreach (var figure in pathGeometry.Segments)
            {
                renderer = SKSegmentBuilder.Build(figure, path, renderer);
            }

            if (pathGeometry.IsClosed)
                path.Close();
        }
    }
}
