/*
 * Builds a transformed copy of a DrawingGeometry by visiting it. Result always holds the geometry
 * produced by the latest Build call, and groups are rebuilt child by child with the same builder.
 * Path segments are handed to TransformSegmentBuilder.
 */
namespace Belrelio.Drawing
{
    public class TransformGeometryBuider : DrawingGeometryBuilderBase
    {
        /// <summary>
        /// Overwritten by each BuildGeometryGroup and BuildPathGeometry call. Transform reads it
        /// after the top-level Build.
        /// </summary>
        DrawingGeometry Result = null;
        private AffineTransform transform;

        public static DrawingGeometry Transform(AffineTransform transform, DrawingGeometry geometry)
        {
            var geometryBuilder = new TransformGeometryBuider(transform);
            geometry.Build(geometryBuilder);
            return geometryBuilder.Result;
        }

        public TransformGeometryBuider(AffineTransform transform)
        {
            this.transform = transform;
        }

        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            // The fill rule given to the constructor is replaced at once by the source group's
            // rule.
            DrawingGeometryGroup geometries = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
            geometries.FillRule = geometryGroup.FillRule;
            foreach (var geometry in geometryGroup.SubGeometrys)
            {
                // Each child is built first, then the Result it left behind is collected before
                // the next child overwrites it.
                geometry.Build(this);
                geometries.Add(Result);
            }
            Result = geometries;
        }

        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            // The segment builder starts from the untransformed start point. The copy's own start
            // point is transformed separately below, and IsClosed and IsFilled are copied.
            var segmentBuilder = new TransformSegmentBuilder(transform, pathGeometry.StartPoint);
            foreach (var segment in pathGeometry.Segments)
            {
                segment.Build(segmentBuilder);
            }
            var boundPath = new DrawingPathGeometry(transform.Apply(pathGeometry.StartPoint), pathGeometry.IsClosed, pathGeometry.IsFilled);

            foreach (var segment in segmentBuilder.Results)
            {
                boundPath.Segments.Add(segment);
            }
            Result = boundPath;
        }
    }
}
