/*
 * Writes drawing geometries as SVG elements on a shared SvgDrawingContext, with the fill and pen
 * fixed for each builder. BuildGeometry creates a builder and lets the geometry call back the
 * Build method for its kind, so every element is opened and closed through the context and stays
 * within its style stack. Path data is assembled as text, with SvgSegmentBuilder supplying one
 * command per segment. A group made only of paths is merged into one path element, and any other
 * group becomes a g element whose children are built recursively with the same fill and pen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Belrelio.Drawing.Svg
{
    public class SvgGeometryBuilder : DrawingGeometryBuilder
    {
        private SvgDrawingContext context;
        private FillPattern fill;
        private Pen pen;

        public SvgGeometryBuilder(SvgDrawingContext context, FillPattern fill, Pen pen)
        {
            this.context = context;
            this.fill = fill;
            this.pen = pen;
        }

        /// <summary>
        /// Entry point; the builder is created per call, so nested groups get fresh builders that
        /// share the context.
        /// </summary>
        public static void BuildGeometry(SvgDrawingContext context, FillPattern fill, Pen pen, DrawingGeometry geometry)
        {
            var svgGeometryBuilder = new SvgGeometryBuilder(context, fill, pen);
            geometry.Build(svgGeometryBuilder);
        }

        /// <summary>
        /// Same centring as DrawEllipse: a box at (10, 20) of size (40, 30) gives centre (30, 35)
        /// and radii (20, 15). The pen is set before the fill here, but both only change Style.
        /// </summary>
        public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
        {
            var center = ellipseGeometry.Location + ellipseGeometry.Size / 2;
            var radius = ellipseGeometry.Size / 2;
            context.StartXmlElement("ellipse");
            context.WriteDouble("cx", center.X, 0);
            context.WriteDouble("cy", center.Y, 0);
            context.WriteDouble("rx", radius.X, 0);
            context.WriteDouble("ry", radius.Y, 0);
            var bounds = new Rectangle2D(ellipseGeometry.Location, ellipseGeometry.Size);
            context.SetPen(pen, bounds);
            context.SetFill(fill, bounds);
            context.EndXmlElement();
        }

        public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
        {
            context.StartXmlElement("rect");
            context.WriteDouble("x", rectangleGeometry.Location.X, 0);
            context.WriteDouble("y", rectangleGeometry.Location.Y, 0);
            context.WriteDouble("width", rectangleGeometry.Size.X, 0);
            context.WriteDouble("height", rectangleGeometry.Size.Y, 0);
            // rx is always written, even when the corner radius is 0.
            context.WriteDouble("rx", rectangleGeometry.CornerRadius, 0);
            var bounds = new Rectangle2D(rectangleGeometry.Location, rectangleGeometry.Size);
            context.SetPen(pen, bounds);
            context.SetFill(fill, bounds);
            context.EndXmlElement();
        }

        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            context.StartXmlElement("path");
            context.WriteString("d", PathsToString(new[] { pathGeometry }));
            var bounds = pathGeometry.BoundingBox;
            context.SetPen(pen, bounds);
            context.SetFill(fill, bounds);
            context.EndXmlElement();
        }

        /// <summary>
        /// Each subpath starts with an absolute move to its start point, adds one command per
        /// segment and ends with z when closed; subpaths are simply concatenated into one d value.
        /// Example: start (0, 0), a single line to (10, 0), closed, gives "M0,0L10,0z".
        /// </summary>
        public string PathsToString(IEnumerable<DrawingPathGeometry> pathGeometries)
        {
            var stringBuilder = new StringBuilder();
            foreach (var pathGeometry in pathGeometries)
            {
                stringBuilder.Append($"M{XmlWriterHelper.DoubleToString(pathGeometry.StartPoint.X)},{XmlWriterHelper.DoubleToString(pathGeometry.StartPoint.Y)}");

                foreach (var segment in pathGeometry.Segments)
                {
                    stringBuilder.Append(SvgSegmentBuilder.BuildSegment(segment));
                }
                if (pathGeometry.IsClosed)
                {
                    stringBuilder.Append("z");
                }
            }

            return stringBuilder.ToString();
        }

        public override void BuildLineGeometry(DrawingLineGeometry lineGeometry)
        {
            context.StartXmlElement("line");
            context.WriteDouble("x1", lineGeometry.StartPoint.X, 0);
            context.WriteDouble("y1", lineGeometry.StartPoint.Y, 0);
            context.WriteDouble("x2", lineGeometry.EndPoint.X, 0);
            context.WriteDouble("y2", lineGeometry.EndPoint.Y, 0);
            var bounds = new Rectangle2D(lineGeometry.StartPoint, lineGeometry.EndPoint - lineGeometry.StartPoint);
            context.SetPen(pen, bounds);
            context.SetFill(fill, bounds);
            context.EndXmlElement();
        }

        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            var grBounds = geometryGroup.BoundingBox;
            // All() is true for an empty group, and the length check below then writes nothing for
            // it.
            if (geometryGroup.SubGeometrys.All(sg => sg is DrawingPathGeometry))
            {
                var pathGeometries = geometryGroup.SubGeometrys.OfType<DrawingPathGeometry>().ToArray();
                if (pathGeometries.Length > 0)
                {
                    var align = PathsToString(pathGeometries);
                    context.StartXmlElement("path");
                    context.WriteString("d", align);
                    context.SetPen(pen, grBounds);
                    context.SetFill(fill, grBounds);
                    // The first subpath's IsFilled decides for the whole merged path: when it is
                    // not filled, the fill becomes none.
                    if(!pathGeometries[0].IsFilled) context.SetFill(null, grBounds);
                    context.EndXmlElement();
                }
            }
            else
            {
                // Children are closed before the fill and pen are set on this g, so those values
                // go only into the group's Style.
                context.StartXmlElement("g");
                foreach (var subGeom in geometryGroup.SubGeometrys)
                {
                    SvgGeometryBuilder.BuildGeometry(context, fill, pen, subGeom);
                }
                context.SetFill(fill, grBounds);
                context.SetPen(pen, grBounds);
                context.EndXmlElement();
            }
        }

        /// <summary>
        /// EvenOdd maps to "evenodd", and every other rule maps to "nonzero".
        /// </summary>
        public string TranslateFillRule(DrawingFillRule drawingFillRule)
        {
            return drawingFillRule switch
            {
                DrawingFillRule.EvenOdd => "evenodd",
                _ => "nonzero",
            };
        }
    }
}
