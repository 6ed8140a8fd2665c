/*
 * Walks a DrawingGeometry through the builder callbacks. Each path geometry becomes a Path of
 * operations, which goes to the subclass's DrawPath with the fill, pen and opacity given at
 * construction. Groups recurse through Draw, so nested groups produce one DrawPath call per path
 * geometry.
 */
namespace Belrelio.Drawing.Pdf
{
    public abstract class GeometryPainter : DrawingGeometryBuilderBase
    {
        private FillPattern fill;
        private Pen pen;
        private double opacity;

        public abstract void DrawPath(Path path, FillPattern fill, Pen pen, double opacity);

        public GeometryPainter(FillPattern? fill, Pen? pen, double opacity)
        {
            this.fill = fill;
            this.pen = pen;
            this.opacity = opacity;
        }

        public void Draw(DrawingGeometry geometry)
        {
            geometry.Build(this);
        }

        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            var path = new Path(pathGeometry);
            path.MoveToPoint(pathGeometry.StartPoint);
            Vector2D lastPoint = pathGeometry.StartPoint;
            // SegmentBuilder returns each segment's end point, which becomes the start of the next
            // segment. Arc conversion depends on this start point.
            foreach (var segment in pathGeometry.Segments)
            {
                lastPoint = SegmentBuilder.Build(segment, path, lastPoint);
            }
            path.IsClosed = pathGeometry.IsClosed;
            // Open paths are drawn with no fill, only the pen.
            if (pathGeometry.IsClosed)
                DrawPath(path, fill, pen, opacity);
            else
                DrawPath(path, null, pen, opacity);
        }

        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            foreach (var geometry in geometryGroup.SubGeometrys)
            {
                Draw(geometry);
            }
        }
    }
}
