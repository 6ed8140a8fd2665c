/*
 * Writes a DrawingGeometry into a SkiaSharp path by acting as its builder: the geometry calls back
 * into BuildPathGeometry or BuildGeometryGroup, and groups recurse into the same path object, so
 * every sub-geometry is appended to one path.
 */
using SkiaSharp;
using Belrelio;

namespace Belrelio.Drawing.Skia
{
    public class GeometryBuilder : DrawingGeometryBuilderBase
    {
        private SKPath path;

        private GeometryBuilder(SKPath path)
        {
            this.path = path;
        }

        public static SKPath BuildGeometry(DrawingGeometry geometry)
        {
            SKPath path = new SKPath();
            // Even-odd filling is set only here; the overload taking an existing path leaves its
            // fill type alone.
            path.FillType = SKPathFillType.EvenOdd;
            BuildGeometry(geometry, path);
            return path;
        }

        public static void BuildGeometry(DrawingGeometry geometry, SKPath path)
        {
            var builder = new GeometryBuilder(path);
            geometry.Build(builder);
        }

        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            path.MoveTo((float)pathGeometry.StartPoint.X, (float)pathGeometry.StartPoint.Y);
            var curPoint = pathGeometry.StartPoint;
            foreach (var s in pathGeometry.Segments)
            {
                // SegmentBuilder returns the end of each segment, which becomes the start point of
                // the next one.
                curPoint = SegmentBuilder.Build(s, path, curPoint);
            }
            if (pathGeometry.IsClosed)
                path.Close();
        }

        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            foreach (var subGeom in geometryGroup.SubGeometrys)
            {
                BuildGeometry(subGeom, path);
            }
        }
    }
}
