/*
 * Wraps a drawing context and maps every coordinate of shapes, geometry, text bounds and images
 * through a fixed translate-then-scale before passing the call on. Each point gets translate added
 * and is then multiplied per axis by scale; sizes are only multiplied. Geometry is rebuilt by two
 * nested visitor classes. The geometry mapper turns ellipses, rectangles and lines into paths and
 * recurses through groups, and the segment mapper rebuilds each path segment with mapped points.
 */
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    public class ScaleDrawingContext : DrawingContextWrapper
    {
        private readonly Vector2D translate;
        private readonly Vector2D scale;
        /// <summary>
        /// Single factor for values that have no axis, such as a corner radius. It is the mean of
        /// both scale axes, so scale (2, 4) gives 3.
        /// </summary>
        private readonly double scaleScalar;

        public ScaleDrawingContext(IDrawingContext innerContext, Vector2D scale, Vector2D translate)
            : base(innerContext)
        {
            this.scale = scale;
            scaleScalar = (scale.X + scale.Y) / 2;
            this.translate = translate;
        }

        private Vector2D Transform(Vector2D point)
        {
            // Translation is applied before scaling, so it is given in unscaled units. For
            // example, point (10, 5) with translate (2, 3) and scale (2, 4) becomes (12, 8) and
            // then (24, 32).
            return (point + translate).MultiplyComponents(scale);
        }

        private Vector2D TransformSize(Vector2D size)
        {
            // Sizes are extents, not positions, so translate does not apply to them.
            return size.MultiplyComponents(scale);
        }

        private class DrawingSegmentMapper : DrawingSegmentBuilder
        {
            private ScaleDrawingContext translator;
            /// <summary>
            /// Holds the single segment produced by whichever Build method the visited segment
            /// calls. Map returns it.
            /// </summary>
            private DrawingSegment resultSegments;

            public static DrawingSegment Map(ScaleDrawingContext translator, DrawingSegment drawingSegment)
            {
                DrawingSegmentMapper mapper = new DrawingSegmentMapper { translator = translator };
                drawingSegment.Build(mapper);
                return mapper.resultSegments;
            }

            public override void BuildArc(DrawingArcSegment arcSegment)
            {
                // The radii are scaled per axis. The rotation angle, large-arc flag and sweep
                // direction are copied unchanged.
                resultSegments =
                    new DrawingArcSegment(
                        translator.TransformSize(arcSegment.Size),
                        arcSegment.RotationAngle,
                        arcSegment.IsLargeArc,
                        arcSegment.SweepDirection,
                        translator.Transform(arcSegment.EndPoint));
            }
            public override void BuildLine(DrawingLineSegment lineSegment)
            {
                resultSegments = new DrawingLineSegment(translator.Transform(lineSegment.EndPoint));
            }
            public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
            {
                resultSegments = new DrawingQuadraticBezierSegment(
                    translator.Transform(quadraticBezierSegment.ControlPoint), 
                    translator.Transform(quadraticBezierSegment.EndPoint));
            }
            public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
            {
                resultSegments = new DrawingCubicBezierSegment(
                    translator.Transform(cubicBezierSegment.ControlPoint1),
                    translator.Transform(cubicBezierSegment.ControlPoint2), 
                    translator.Transform(cubicBezierSegment.EndPoint));
            }
        }
        protected DrawingPathGeometry MapPathGeometry(DrawingPathGeometry pathGeometry)
        {
            // Maps the start point and every segment's end and control points. The closed and
            // filled flags are copied as they are.
            return new DrawingPathGeometry(
                Transform(pathGeometry.StartPoint),
                pathGeometry.IsClosed,
                pathGeometry.IsFilled)
            {
                Segments = pathGeometry.Segments.Select(s => DrawingSegmentMapper.Map(this, s)).ToList()
            };
        }

        private class DrawingGeometryMapper : DrawingGeometryBuilder
        {
            private ScaleDrawingContext translator;
            private DrawingGeometry resultGeometry;

            public static DrawingGeometry MapGeometry(DrawingGeometry geometry, ScaleDrawingContext translator)
            {
                DrawingGeometryMapper mapper = new DrawingGeometryMapper { translator = translator };
                geometry.Build(mapper);
                return mapper.resultGeometry;
            }
            public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
            {
                // Ellipses, rectangles and lines are first turned into equivalent paths, so
                // DrawGeometry hands the inner context only paths and groups.
                resultGeometry = translator.MapPathGeometry(DrawingPathUtilities.ConvertEllipseToPath(ellipseGeometry.Location, ellipseGeometry.Size));
            }
            public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
            {
                resultGeometry = translator.MapPathGeometry(DrawingPathUtilities.ConvertRectangleToPath(rectangleGeometry.Location, rectangleGeometry.Size, rectangleGeometry.CornerRadius));
            }
            public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
            {
                resultGeometry = translator.MapPathGeometry(pathGeometry);
            }
            public override void BuildLineGeometry(DrawingLineGeometry lineGeometry)
            {
                resultGeometry = translator.MapPathGeometry(DrawingPathUtilities.ConvertLineToPath(lineGeometry.StartPoint, lineGeometry.EndPoint));
            }

            public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
            {
                // The even-odd rule given to the constructor is replaced on the next line by the
                // source group's fill rule.
                DrawingGeometryGroup group = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
                group.FillRule = geometryGroup.FillRule;
                foreach (var geom in geometryGroup.SubGeometrys)
                {
                    // Each child is mapped by a fresh mapper through a recursive call, so nested
                    // groups keep their structure.
                    group.Add(MapGeometry(geom, translator));
                }
                resultGeometry = group;
            }
        }
        public override void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            // The corner radius is a single value, so it is scaled by the averaged factor: radius
            // 5 with scale (2, 4) becomes 15. Fill and pen pass through unchanged.
            base.DrawRectangle(
                Transform(location),
                TransformSize(size),
                cornerRadius * scaleScalar,
                fill,
                pen);
        }

        public override void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            base.DrawEllipse(
                Transform(location),
                TransformSize(size),
                fill,
                pen);
        }

        public override void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            base.DrawLine(Transform(startPoint), Transform(endPoint), pen);
        }

        public override void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            // The rebuilt geometry goes to the base call in place of the original. The caller's
            // geometry object is not modified.
            base.DrawGeometry(DrawingGeometryMapper.MapGeometry(geometry, this), fill, pen);
        }

        public override void DrawImage(ImageData image, Vector2D location, Vector2D size)
        {
            base.DrawImage(image, Transform(location), TransformSize(size));
        }

        public override void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
            // Only the text bounds are mapped. The font and alignment pass through unchanged.
            base.DrawText(text, new Rectangle2D(Transform(bounds.Location), TransformSize(bounds.Size)), vAlign, textAlign, font, textFill, textFormat);
        }

        public override void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
            base.DrawText(text, Transform(position), textAlign, font, textFill, textFormat);
        }
    }
}
