/*
 * Builds an SKPath from a DrawingGeometry tree by visiting it. Path geometries add one subpath
 * each, segment by segment, and groups recurse into their children. Every level writes into the
 * same SKPath, so a whole tree becomes one path.
 */
using SkiaSharp;

namespace Belrelio.Drawing
{
    public class GeometryBuilder : DrawingGeometryBuilderBase
    {
        SKPath path;

        private GeometryBuilder(SKPath path)
        {
            this.path = path;
        }

        public static SKPath BuildGeometry(DrawingGeometry geometry)
        {
            SKPath path = new SKPath();
            // The even-odd rule is set only on the top-level path, so overlapping subpaths from a
            // group cut holes in each other.
            path.FillType = SKPathFillType.EvenOdd;
            BuildGeometry(geometry, path);
            return path;
        }

        public static void BuildGeometry(DrawingGeometry geometry, SKPath path)
        {
            GeometryBuilder builder = new GeometryBuilder(path);
            geometry.Build(builder);
        }

        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            path.MoveTo((float)pathGeometry.StartPoint.X, (float)pathGeometry.StartPoint.Y);
            Vector2D lastPoint = pathGeometry.StartPoint;
            foreach (DrawingSegment segment in pathGeometry.Segments)
            {
                // Each segment's end point is passed on as the next segment's start, which arc
                // conversion needs.
                lastPoint = SegmentBuilder.Build(segment, path, lastPoint);
            }

            if (pathGeometry.IsClosed)
            {
                path.Close();
            }
        }

        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            foreach (DrawingGeometry subGeometry in geometryGroup.SubGeometrys)
            {
                // Passing the shared path, rather than calling the single-argument overload, keeps
                // every child as a subpath of one SKPath.
                BuildGeometry(subGeometry, path);
            }
        }
    }
}
