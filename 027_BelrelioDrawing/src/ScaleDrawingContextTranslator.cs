using Belrelio;
using System.Linq;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Scale drawing context translator.
    /// </summary>
    public class ScaleDrawingContextTranslator : DrawingContextTranslator
    {
        /// <summary>
        /// The scale.
        /// </summary>
        private readonly Vector2D scale;

        /// <summary>
        /// The scale scalar.
        /// </summary>
        private readonly double scaleScalar;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScaleDrawingContextTranslator"/> class.
        /// </summary>
        /// <param name="scale">Scale.</param>
        public ScaleDrawingContextTranslator(Vector2D scale)
        {
            // The same vector scales every point and size passed through this translator. X and Y
            // are scaled independently.
            this.scale = scale;
            // Corner radii are a single number, so they use the average of the two axes. For
            // example, scale (2,4) gives 3, and a corner radius of 5 becomes 15.
            this.scaleScalar = (scale.X + scale.Y) / 2;
        }

        /// <summary>
        /// Maps the path geometry.
        /// </summary>
        /// <returns>The path geometry.</returns>
        /// <param name="pathGeometry">Path geometry.</param>
        protected DrawingPathGeometry MapPathGeometry(DrawingPathGeometry pathGeometry)
        {
            // The start point and every segment are scaled with the same vector, which keeps the
            // path's shape consistent. The closed and filled flags are carried over unchanged.
            return new DrawingPathGeometry(pathGeometry.StartPoint.MultiplyComponents(scale), pathGeometry.IsClosed, pathGeometry.IsFilled)
            {
                Segments = pathGeometry.Segments.Select(s => DrawingSegmentMapper.Map(this, s)).ToList()
            };
        }

        #region implemented abstract members of DrawingContextTranslator

        /// <summary>
        /// Draws the rectangle.
        /// </summary>
        /// <returns>The rectangle.</returns>
        /// <param name="innerDrawingContext">Inner drawing context.</param>
        /// <param name="location">Location.</param>
        /// <param name="size">Size.</param>
        /// <param name="cornerRadius">Corner radius.</param>
        /// <param name="fill">Fill.</param>
        /// <param name="pen">Pen.</param>
        public override void DrawRectangle(IDrawingContext innerDrawingContext, Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            // The pen and fill are forwarded unchanged. Only positions, sizes and the corner
            // radius are scaled.
            base.DrawRectangle(innerDrawingContext, location.MultiplyComponents(scale), size.MultiplyComponents(scale), cornerRadius * this.scaleScalar, fill, pen);
        }

        /// <summary>
        /// Draws the ellipse.
        /// </summary>
        /// <returns>The ellipse.</returns>
        /// <param name="innerDrawingContext">Inner drawing context.</param>
        /// <param name="location">Location.</param>
        /// <param name="size">Size.</param>
        /// <param name="fill">Fill.</param>
        /// <param name="pen">Pen.</param>
        public override void DrawEllipse(IDrawingContext innerDrawingContext, Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            base.DrawEllipse(innerDrawingContext, location.MultiplyComponents(scale), size.MultiplyComponents(scale), fill, pen);
        }

        /// <summary>
        /// Draws the line.
        /// </summary>
        /// <returns>The line.</returns>
        /// <param name="innerDrawingContext">Inner drawing context.</param>
        /// <param name="startPoint">Start point.</param>
        /// <param name="endPoint">End point.</param>
        /// <param name="pen">Pen.</param>
        public override void DrawLine(IDrawingContext innerDrawingContext, Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            base.DrawLine(innerDrawingContext, startPoint.MultiplyComponents(scale), endPoint.MultiplyComponents(scale), pen);
        }

        /// <summary>
        /// Draws the polygon.
        /// </summary>
        /// <returns>The polygon.</returns>
        /// <param name="innerDrawingContext">Inner drawing context.</param>
        /// <param name="points">Points.</param>
        /// <param name="fill">Fill.</param>
        /// <param name="pen">Pen.</param>
        public override void DrawPolygon(IDrawingContext innerDrawingContext, IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
        {
            // Select is lazy, so the points are scaled only when the base translator or inner
            // context enumerates them. If the source sequence changes before then, the scaled
            // points follow the change.
            base.DrawPolygon(innerDrawingContext, points.Select(p => p.MultiplyComponents(scale)), fill, pen);
        }

        /// <summary>
        /// Draws the polyline.
        /// </summary>
        /// <returns>The polyline.</returns>
        /// <param name="innerDrawingContext">Inner drawing context.</param>
        /// <param name="points">Points.</param>
        /// <param name="pen">Pen.</param>
        public override void DrawPolyline(IDrawingContext innerDrawingContext, IEnumerable<Vector2D> points, Pen pen)
        {
            base.DrawPolyline(innerDrawingContext, points.Select(p => p.MultiplyComponents(scale)), pen);
        }

        /// <summary>
        /// Draws the geometry.
        /// </summary>
        /// <returns>The geometry.</returns>
        /// <param name="innerDrawingContext">Inner drawing context.</param>
        /// <param name="geometry">Geometry.</param>
        /// <param name="fill">Fill.</param>
        /// <param name="pen">Pen.</param>
        public override void DrawGeometry(IDrawingContext innerDrawingContext, DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            // The geometry is rebuilt through a visitor so that every geometry kind, including
            // nested groups, comes out scaled.
            base.DrawGeometry(innerDrawingContext, DrawingGeometryMapper.MapGeometry(geometry, this), fill, pen);
        }

        /// <summary>
        /// Draws the image.
        /// </summary>
        /// <returns>The image.</returns>
        /// <param name="innerDrawingContext">Inner drawing context.</param>
        /// <param name="image">Image.</param>
        /// <param name="location">Location.</param>
        /// <param name="size">Size.</param>
        /// <param name="mode">Mode.</param>
        public override void DrawImage(IDrawingContext innerDrawingContext, ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
        {
            // The image data itself is untouched. Only the target rectangle is scaled, so the
            // image mode decides how the picture fills the new size.
            base.DrawImage(innerDrawingContext, image, location.MultiplyComponents(scale), size.MultiplyComponents(scale), mode);
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="innerDrawingContext">Inner drawing context.</param>
        /// <param name="text">Text.</param>
        /// <param name="bounds">Bounds.</param>
        /// <param name="vAlign">V align.</param>
        /// <param name="textAlign">Text align.</param>
        /// <param name="font">Font.</param>
        /// <param name="textFill">Text fill.</param>
        /// <param name="textBackground">Text background.</param>
        public override void DrawText(IDrawingContext innerDrawingContext, string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
        {
            // Both the location and the size of the bounds are scaled. The font is passed
            // unchanged, so the text size does not follow the scale.
            base.DrawText(innerDrawingContext, text, new Rectangle2D(bounds.Location.MultiplyComponents(scale), bounds.Size.MultiplyComponents(scale)), vAlign, textAlign, font, textFill, textBackground);
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="innerDrawingContext">Inner drawing context.</param>
        /// <param name="text">Text.</param>
        /// <param name="position">Position.</param>
        /// <param name="textPivot">Text pivot.</param>
        /// <param name="textAlign">Text align.</param>
        /// <param name="font">Font.</param>
        /// <param name="textFill">Text fill.</param>
        /// <param name="textBackground">Text background.</param>
        public override void DrawText(IDrawingContext innerDrawingContext, string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
        {
            // Only the anchor position is scaled. The pivot is passed unchanged, and so is the
            // font.
            base.DrawText(innerDrawingContext, text, position.MultiplyComponents(scale), textPivot, textAlign, font,textFill, textBackground);
        }

        #endregion

        /// <summary>
        /// Drawing segment mapper.
        /// </summary>
        private class DrawingSegmentMapper : DrawingSegmentBuilder
        {
            /// <summary>
            /// The translator.
            /// </summary>
            private ScaleDrawingContextTranslator translator;

            /// <summary>
            /// The resulting segments.
            /// </summary>
            private DrawingSegment resultSegments;

            /// <summary>
            /// Map the specified translator and drawingSegment.
            /// </summary>
            /// <returns>The map.</returns>
            /// <param name="translator">Translator.</param>
            /// <param name="drawingSegment">Drawing segment.</param>
            public static DrawingSegment Map(ScaleDrawingContextTranslator translator, DrawingSegment drawingSegment)
            {
                // A fresh mapper is created per call, so mapping never shares the result field
                // between segments.
                var mapper = new DrawingSegmentMapper() { translator = translator };
                drawingSegment.Build(mapper);
                // This stays null if the segment's Build calls none of the overrides below.
                return mapper.resultSegments;
            }

            #region implemented abstract members of DrawingSegmentBuilder

            /// <summary>
            /// Builds the arc.
            /// </summary>
            /// <param name="arcSegment">Arc segment.</param>
            public override void BuildArc(DrawingArcSegment arcSegment)
            {
                // The arc radii are scaled per axis, but the rotation angle, large-arc flag and
                // sweep direction are copied as they are.
                resultSegments = new DrawingArcSegment(arcSegment.Size.MultiplyComponents(translator.scale), arcSegment.RotationAngle, arcSegment.IsLargeArc, arcSegment.SweepDirection, arcSegment.EndPoint.MultiplyComponents(translator.scale));
            }

            /// <summary>
            /// Builds the line.
            /// </summary>
            /// <param name="lineSegment">Line segment.</param>
            public override void BuildLine(DrawingLineSegment lineSegment)
            {
                resultSegments = new DrawingLineSegment(lineSegment.EndPoint.MultiplyComponents(translator.scale));
            }

            /// <summary>
            /// Builds the quadratic bezier.
            /// </summary>
            /// <param name="quadraticBezierSegment">Quadratic bezier segment.</param>
            public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
            {
                resultSegments = new DrawingQuadraticBezierSegment(quadraticBezierSegment.ControlPoint.MultiplyComponents(translator.scale), quadraticBezierSegment.EndPoint.MultiplyComponents(translator.scale));
            }

            /// <summary>
            /// Builds the cubic bezier.
            /// </summary>
            /// <param name="cubicBezierSegment">Cubic bezier segment.</param>
            public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
            {
                resultSegments = new DrawingCubicBezierSegment(cubicBezierSegment.ControlPoint1.MultiplyComponents(translator.scale), cubicBezierSegment.ControlPoint2.MultiplyComponents(translator.scale), cubicBezierSegment.EndPoint.MultiplyComponents(translator.scale));
            }

            #endregion
        }

        /// <summary>
        /// Drawing geometry mapper.
        /// </summary>
        private class DrawingGeometryMapper : DrawingGeometryBuilder
        {
            /// <summary>
            /// The translator.
            /// </summary>
            private ScaleDrawingContextTranslator translator;

            /// <summary>
            /// The result geometry.
            /// </summary>
            private DrawingGeometry resultGeometry;

            /// <summary>
            /// Maps the geometry.
            /// </summary>
            /// <returns>The geometry.</returns>
            /// <param name="geometry">Geometry.</param>
            /// <param name="translator">Translator.</param>
            public static DrawingGeometry MapGeometry(DrawingGeometry geometry, ScaleDrawingContextTranslator translator)
            {
                var mapper = new DrawingGeometryMapper() { translator = translator };
                geometry.Build(mapper);
                // This stays null if the geometry's Build calls none of the overrides below.
                return mapper.resultGeometry;
            }

            #region implemented abstract members of DrawingGeometryBuilder

            /// <summary>
            /// Builds the ellipse geometry.
            /// </summary>
            /// <param name="ellipseGeometry">Ellipse geometry.</param>
            public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
            {
                // The ellipse becomes a path before scaling, so an unequal X/Y scale yields a
                // correctly stretched outline, not a moved ellipse of the old size.
                this.resultGeometry = translator.MapPathGeometry(DrawingContextTranslatorUtils.ConvertEllipseToPath(ellipseGeometry.Location, ellipseGeometry.Size));
            }

            /// <summary>
            /// Builds the rectangle geometry.
            /// </summary>
            /// <param name="rectangleGeometry">Rectangle geometry.</param>
            public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
            {
                // The corner radius goes into the path's arcs here, so it is scaled per axis by
                // the segment mapper. DrawRectangle, by contrast, uses the averaged scalar.
                this.resultGeometry = translator.MapPathGeometry(DrawingContextTranslatorUtils.ConvertRectangleToPath(rectangleGeometry.Location, rectangleGeometry.Size, rectangleGeometry.CornerRadius));
            }

            /// <summary>
            /// Builds the path geometry.
            /// </summary>
            /// <param name="pathGeometry">Path geometry.</param>
            public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
            {
                this.resultGeometry = translator.MapPathGeometry(pathGeometry);
            }

            /// <summary>
            /// Builds the line geomtry.
            /// </summary>
            /// <param name="lineGeometry">Line geometry.</param>
            public override void BuildLineGeomtry(DrawingLineGeometry lineGeometry)
            {
                this.resultGeometry = translator.MapPathGeometry(DrawingContextTranslatorUtils.ConvertLineToPath(lineGeometry.StartPoint, lineGeometry.EndPoint));
            }

            /// <summary>
            /// Builds the geomtry group.
            /// </summary>
            /// <param name="geometryGroup">Geometry group.</param>
            public override void BuildGeomtryGroup(DrawingGeometryGroup geometryGroup)
            {
                // The constructor's fill rule is replaced on the next line by the source group's
                // rule.
                var newGeometryGroup = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
                newGeometryGroup.FillRule = geometryGroup.FillRule;
                foreach (var geometry in geometryGroup.SubGeometrys)
                {
                    // Each child is mapped recursively, so nested groups are scaled at every
                    // depth.
                    newGeometryGroup.Add(MapGeometry(geometry, translator));
                }
                this.resultGeometry = newGeometryGroup;
            }

            #endregion
        }
    }
}
