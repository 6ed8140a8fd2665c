namespace Belrelio.Drawing
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows.Ink;
    using System.Xml;

    /// <summary>
    /// Class for processing <see cref="DrawingGeometry"/>.
    /// Implements saving method to svg gepmetries.
    /// </summary>
    public class SvgGeometryBuilder : DrawingGeometryBuilder
    {
        /// <summary>
        /// Writer to which we write.
        /// </summary>
        private XmlWriter xmlWriter;

        /// <summary>
        /// Initializes a new instance of the <see cref="SvgGeometryBuilder"/> class.
        /// </summary>
        /// <param name="xmlWriter">Xml writer to which we write.</param>
        public SvgGeometryBuilder(XmlWriter xmlWriter)
        {
            this.xmlWriter = xmlWriter;
        }

        /// <summary>
        /// Save geometry using <see cref="SvgGeometryBuilder"/>.
        /// </summary>
        /// <param name="xmlWriter">Xml output writer.</param>
        /// <param name="geometry">Geometry that we save.</param>
        public static void BuildGeometry(XmlWriter xmlWriter, DrawingGeometry geometry)
        {
            // A new builder is made per geometry, but it wraps the same writer, so nested output
            // lands in the same document.
            var builder = new SvgGeometryBuilder(xmlWriter);

            geometry.Build(builder);
        }

        /// <summary>
        /// Write attribute with double value.
        /// </summary>
        /// <param name="localName">Attribute local name.</param>
        /// <param name="value">Value that we write as attribute.</param>
        private void WriteAttributeString(string localName, double value)
        {
            // Doubles go through SvgDrawingContext.GetFormatDouble so that all numeric attributes
            // share one format.
            this.xmlWriter.WriteAttributeString(localName, SvgDrawingContext.GetFormatDouble(value));
        }

        /// <summary>
        /// Write attribute with string as value.
        /// </summary>
        /// <param name="localName">Attribute local name.</param>
        /// <param name="value">Value that we write as attribute.</param>
        private void WriteAttributeString(string localName, string value)
        {
            this.xmlWriter.WriteAttributeString(localName, value);
        }

        /// <summary>
        /// Save svg for ellipse geometry.
        /// </summary>
        /// <param name="ellipseGeometry">Current ellipse geometry.</param>
        public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
        {
            // Location is the top-left corner, so the centre is Location plus half the size:
            // location (10,20), size (40,10) gives cx 30, cy 25, rx 20, ry 5.
            var center = ellipseGeometry.Location + (ellipseGeometry.Size / 2);
            var radius = ellipseGeometry.Size / 2;

            this.xmlWriter.WriteStartElement("ellipse");
            this.WriteAttributeString("cx", center.X);
            this.WriteAttributeString("cy", center.Y);
            this.WriteAttributeString("rx", radius.X);
            this.WriteAttributeString("ry", radius.Y);
            this.xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Save svg for rectangle geometry.
        /// </summary>
        /// <param name="rectangleGeometry">Current rectangle geometry.</param>
        public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
        {
            this.xmlWriter.WriteStartElement("rect");

            this.WriteAttributeString("x", rectangleGeometry.Location.X);
            this.WriteAttributeString("y", rectangleGeometry.Location.Y);
            this.WriteAttributeString("width", rectangleGeometry.Size.X);
            this.WriteAttributeString("height", rectangleGeometry.Size.Y);

            // One CornerRadius feeds both rx and ry, so the corners are always circular.
            this.WriteAttributeString("rx", rectangleGeometry.CornerRadius);
            this.WriteAttributeString("ry", rectangleGeometry.CornerRadius);
            this.xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Save svg for path geometry.
        /// </summary>
        /// <param name="pathGeometry">Current path geometry.</param>
        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            // Path data always starts with an absolute move to StartPoint; each segment then
            // appends its own command, separated by spaces.
            StringBuilder pathDescriptionBuilder = new StringBuilder(string.Format("M {0},{1}", SvgDrawingContext.GetFormatDouble(pathGeometry.StartPoint.X), SvgDrawingContext.GetFormatDouble(pathGeometry.StartPoint.Y)));

            foreach (var segment in pathGeometry.Segments)
            {
                pathDescriptionBuilder.Append(' ');
                pathDescriptionBuilder.Append(SvgSegmentBuilder.BuildSegment(segment));
            }

            // Z is added only for closed paths, after all segments.
            if (pathGeometry.IsClosed)
                pathDescriptionBuilder.Append(" Z");

            this.xmlWriter.WriteStartElement("path");
            this.WriteAttributeString("d", pathDescriptionBuilder.ToString());
            // Filling is left to the default unless the path is marked as not filled.
            if (!pathGeometry.IsFilled)
                this.WriteAttributeString("style", "fill:none");

            this.xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Save svg for line geometry.
        /// </summary>
        /// <param name="lineGeometry">Current line geometry.</param>
        public override void BuildLineGeomtry(DrawingLineGeometry lineGeometry)
        {
            this.xmlWriter.WriteStartElement("line");

            this.WriteAttributeString("x1", lineGeometry.StartPoint.X);
            this.WriteAttributeString("y1", lineGeometry.StartPoint.Y);
            this.WriteAttributeString("x2", lineGeometry.EndPoint.X);
            this.WriteAttributeString("y2", lineGeometry.EndPoint.Y);

            this.xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Save svg for geometry group.
        /// </summary>
        /// <param name="geometryGroup">Current geometry group.</param>
        public override void BuildGeomtryGroup(DrawingGeometryGroup geometryGroup)
        {
            this.xmlWriter.WriteStartElement("g");

            // The fill rule is put on the group element so that the members inherit it.
            this.WriteAttributeString("fill-rule", this.TranslateFillRule(geometryGroup.FillRule));

            foreach (var geometry in geometryGroup.SubGeometrys)
            {
                // Members are written through fresh builders into the same writer, so they nest
                // inside this g element.
                BuildGeometry(xmlWriter, geometry);
            }

            this.xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Convert fill rules to string from svg.
        /// </summary>
        /// <param name="drawingFillRule">Builded geometry.</param>
        /// <returns>Conveted fillrule as string.</returns>
        public string TranslateFillRule(DrawingFillRule drawingFillRule)
        {
            // Every value other than EvenOdd maps to nonzero, the SVG default.
            switch (drawingFillRule)
            {
                case DrawingFillRule.EvenOdd: return "evenodd";
                default: return "nonzero";
            }
        }
    }
}
