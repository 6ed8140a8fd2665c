/*
 * Paints a DrawingGeometry onto an Android canvas with one fill, pen and opacity. DrawGeometry
 * sets these on a fresh painter and lets the geometry call back into BuildPathGeometry or
 * BuildGeometryGroup. Groups recurse through DrawGeometry, so every nested path uses the same
 * settings.
 */
namespace Belrelio.Drawing
{
    using Android.Graphics;

    /// <summary>
    /// The drawing geometry builder android.
    /// </summary>
    public class AndroidGeometryPainter : DrawingGeometryBuilderBase
    {
        /// <summary>
        /// These fields are set only by DrawGeometry before Build runs.
        /// </summary>
        private Canvas canvas;
        private FillPattern fill;
        private Pen pen;
        private double opacity;

        /// <summary>
        /// Draw geometry.
        /// </summary>
        /// <param name="geometry">
        /// The geometry.
        /// </param>
        /// <param name="canvas">
        /// The canvas.
        /// </param>
        /// <param name="fill">
        /// The fill.
        /// </param>
        /// <param name="pen">
        /// The pen.
        /// </param>
        /// <param name="opacity">
        /// The opacity.
        /// </param>
        public static void DrawGeometry(DrawingGeometry geometry, Canvas canvas, FillPattern fill, Pen pen, double opacity)
        {
            AndroidGeometryPainter painter = new AndroidGeometryPainter();
            painter.canvas = canvas;
            painter.fill = fill;
            painter.pen = pen;
            painter.opacity = opacity;
            geometry.Build(painter);
        }

        /// <summary>
        /// Build path geometry.
        /// </summary>
        /// <param name="pathGeometry">
        /// The path geometry.
        /// </param>
        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            using (Path path = new Path())
            {
                path.MoveTo((float)pathGeometry.StartPoint.X, (float)pathGeometry.StartPoint.Y);
                Vector2D lastPoint = pathGeometry.StartPoint;
                foreach (DrawingSegment s in pathGeometry.Segments)
                {
                    // Each segment is added through AndroidSegmentBuilder. It returns the
                    // segment's end point, which arcs need as their starting point.
                    lastPoint = AndroidSegmentBuilder.Build(s, path, lastPoint);
                }

                // The path is closed only when the geometry says so, so open figures get no
                // closing edge.
                if (pathGeometry.IsClosed)
                {
                    path.Close();
                }

                using (RectF rect = new RectF())
                {
                    // The path's bounds are handed to AsPaint as the shape's box.
                    path.ComputeBounds(rect, false);
                    // Fill is painted only when the geometry is marked filled and a fill was
                    // given.
                    if (pathGeometry.IsFilled)
                    {
                        if (this.fill != null)
                        {
                            using (GPaint paint = GraphicsConverters.AsPaint(this.fill, new Vector2D(rect.Left, rect.Top), new Vector2D(rect.Right, rect.Bottom), opacity))
                            {
                                this.canvas.DrawPath(path, paint.Paint);
                            }
                        }
                    }

                    // The stroke is painted whenever a pen exists. No stroke or width check is
                    // made here.
                    if (this.pen != null)
                    {
                        using (GPaint paint = GraphicsConverters.AsPaint(this.pen, new Vector2D(rect.Left, rect.Top), new Vector2D(rect.Right, rect.Bottom), opacity))
                        {
                            this.canvas.DrawPath(path, paint.Paint);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Build geometry group.
        /// </summary>
        /// <param name="geometryGroup">
        /// The geometry group.
        /// </param>
        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            foreach (DrawingGeometry g in geometryGroup.SubGeometrys)
            {
                DrawGeometry(g, this.canvas, this.fill, this.pen, this.opacity);
            }
        }
    }
}
