/*
 * Converts a drawing geometry into a Direct2D geometry through the base builder's callbacks. Build
 * gives a new builder to the geometry, which calls one of the overrides, and the override leaves
 * its result for Build to return. Paths become a single path figure, and groups are converted
 * recursively.
 */
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;

namespace Belrelio.Drawing
{
    public class Direct2DGeometryBuilder: DrawingGeometryBuilderBase
    {
        private readonly RenderTarget renderTarget;

        public Direct2DGeometryBuilder(RenderTarget renderTarget)
        {
            this.renderTarget = renderTarget;
        }

        Geometry resultGeometry;
        public static Geometry Build(RenderTarget deviceContext, DrawingGeometry drawingGeometry)
        {
            Direct2DGeometryBuilder builder = new Direct2DGeometryBuilder(deviceContext);

            drawingGeometry.Build(builder);


            return builder.resultGeometry;
        }

        /// <summary>
        /// Writes exactly one figure, beginning at the start point and appending each segment in
        /// order. The figure must be ended and the sink closed before the path geometry can be
        /// drawn.
        /// </summary>
        public override void BuildPathGeometry(DrawingPathGeometry drawingPathGeometry)
        {
            var startPoint = Direct2DConverter.ConvertPoint(drawingPathGeometry.StartPoint);
            var figureBegin = Direct2DConverter.ConvertIsFilled(drawingPathGeometry.IsFilled);
            var figureEnd = Direct2DConverter.ConvertIsClosed(drawingPathGeometry.IsClosed);


            var pathGeometry = new PathGeometry(renderTarget.Factory);

            var geometrySink = pathGeometry.Open();

            geometrySink.BeginFigure(startPoint, figureBegin);

            foreach (var segment in drawingPathGeometry.Segments)
            {
                Direct2DSegmentBuilder.Build(geometrySink, segment);
            }

            geometrySink.EndFigure(figureEnd);
            geometrySink.Close();

            this.resultGeometry = pathGeometry;
        }

        /// <summary>
        /// Each child is built with its own builder, and Direct2D combines the children under the
        /// group's fill rule. An empty group gives an empty group geometry.
        /// </summary>
        public override void BuildGeometryGroup(DrawingGeometryGroup drawingGeometryGroup)
        {

            var fillRule = Direct2DConverter.ConvertFillRule(drawingGeometryGroup.FillRule);

            Geometry[] geometries = new Geometry[drawingGeometryGroup.SubGeometrys.Count];

            for (int i = 0; i < geometries.Length; i++)
            {
                geometries[i] = Direct2DGeometryBuilder.Build(renderTarget, drawingGeometryGroup.SubGeometrys[i]);
            }

            this.resultGeometry = new GeometryGroup(this.renderTarget.Factory, fillRule, geometries);
        }
    }
}
