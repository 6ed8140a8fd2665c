namespace Belrelio.Drawing
{
    using System.Collections.Generic;

    using Android.Graphics;

    /// <summary>
    /// Geometry builder for Android
    /// </summary>
    public class AndroidGeometryBuilder : DrawingGeometryBuilderBase
    {
        /// <summary>
        /// Geometries collected for hit testing; paths go in unchanged and groups are flattened.
        /// </summary>
        private List<DrawingGeometry> geometries = new List<DrawingGeometry>();

        private AndroidGeometryBuilder(AffineTransform transform)
        {
            this.Transform = transform;
        }

        /// <summary>
        /// Gets transformation matrix
        /// </summary>
        public AffineTransform Transform { get; private set; }
        
        /// <summary>
        /// Build geometry to list of DrawingPathGeometry
        /// </summary>
        /// <param name="geometry">
        /// The geometry.
        /// </param>
        /// <param name="transform">
        /// The transform.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public static List<DrawingGeometry> BuildGeometry(DrawingGeometry geometry, AffineTransform transform)
        {
            // Each call uses a new builder so results never mix between calls.
            AndroidGeometryBuilder builder = new AndroidGeometryBuilder(transform);
            geometry.Build(builder);
            return builder.geometries;
        }

        /// <summary>
        /// Build path geometry.
        /// </summary>
        /// <param name="pathGeometry">
        /// The path geometry.
        /// </param>
        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            // The Android path is built and thrown away; only the original geometry is kept.
            using (Path path = new Path())
            {
                path.MoveTo((float)pathGeometry.StartPoint.X, (float)pathGeometry.StartPoint.Y);
                Vector2D lastPoint = pathGeometry.StartPoint;
                foreach (DrawingSegment s in pathGeometry.Segments)
                {
                    lastPoint = AndroidSegmentBuilder.Build(s, path, lastPoint);
                }

                geometries.Add(pathGeometry);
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
            // Groups recurse into new builders with the same transform and flatten the results.
            foreach (DrawingGeometry g in geometryGroup.SubGeometrys)
            {
                foreach (var geometry in AndroidGeometryBuilder.BuildGeometry(g, this.Transform))
                {
                    geometries.Add(geometry);
                }
            }
        }
    }
}
