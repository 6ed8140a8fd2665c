/*
 * Walks a DrawingGeometry tree and appends its outlines to the canvas's current path. Groups
 * recurse into their sub-geometries. Each path geometry opens a subpath at its start point, hands
 * its segments to HtmlCanvasSegmentBuilder and can close itself. Callers begin the path before
 * Build and fill or stroke it afterwards.
 */
using Belrelio.Drawing.Skia;
using Belrelio.Drawing.UI;
using SkiaSharp;

namespace Belrelio.Drawing.Blazor
{
    /// <summary>Build a path hierarchy in Canvas.</summary>
    public class HtmlCanvasGeometryBuilder: DrawingGeometryBuilderBase
    {
        private HtmlCanvas canvas;

        public HtmlCanvasGeometryBuilder(HtmlCanvas canvas)
        {
            this.canvas = canvas;
        }
        public static  void Build(DrawingGeometry geometry, HtmlCanvas canvas)
        {
            var builder = new HtmlCanvasGeometryBuilder( canvas);
            // The geometry calls back into this builder's overrides, so groups and paths reach the
            // matching Build method.
            geometry.Build(builder);
        }
        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            foreach (var subGeometry in geometryGroup.SubGeometrys)
            {
                subGeometry.Build(this);

            }
        }

        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            // MoveTo starts a new subpath, so the paths in a group are not joined by connecting
            // lines.
            canvas.MoveTo((float)pathGeometry.StartPoint.X, (float)pathGeometry.StartPoint.Y);
            foreach (var segment in pathGeometry.Segments)
            {
                HtmlCanvasSegmentBuilder.BuildSegment(segment, this.canvas);

            }
            // ClosePath adds a straight line back to the subpath's start point.
            if(pathGeometry.IsClosed)
                this.canvas.ClosePath();
        }



    }
}
