/*
 * Writes a fill pattern as an SVG gradient element through an XmlWriter. Write wraps the writer
 * and a fill number in a new visitor and passes it to the fill, and the Visit overload for that
 * fill's type writes the element. Linear fills get two stops, multi-step and radial fills get one
 * stop per entry, and solid fills write nothing. Points, radius and offsets are written as
 * percentages.
 */
using System.Xml;

namespace Belrelio.Drawing
{
    public class SvgFillPatternWriter : IFillPatternVisitor
    {
        /// <summary>
        /// Assigned only by Write; fillNumber becomes the numeric suffix of the gradient id.
        /// </summary>
        private XmlWriter xmlWriter;
        private int fillNumber;

        public static void Write(XmlWriter xmlWriter, FillPattern fill, int fillNumber)
        {
            var visitor = new SvgFillPatternWriter
            {
                xmlWriter = xmlWriter,
                fillNumber = fillNumber
            };
            // fill.Visit receives this visitor, and the output goes straight to xmlWriter rather
            // than being returned.
            fill.Visit(visitor);
        }

        void WriteAttributeString(string localName, string value)
        {
            xmlWriter.WriteAttributeString(localName, value);
        }

        public static string GetFormatDouble(double value)
        {
            return SvgDrawingContext.GetFormatDouble(value);
        }

        public void Visit(LinearFill fill)
        {
            // Multiplying by 100 turns a point such as (0.5, 1) into "50%" and "100%". With no
            // gradientUnits attribute, SVG reads these relative to the filled shape's bounding
            // box.
            var start = fill.GetStartGradientPoint() * 100;
            var end = fill.GetEndGradientPoint() * 100;
            xmlWriter.WriteStartElement("linearGradient");
            // The id is the prefix plus fillNumber, for example linearGradient3, so anything that
            // references this fill must use the same number.
            WriteAttributeString("id", "linearGradient" + fillNumber);
            WriteAttributeString("x1", GetFormatDouble(start.X) + "%");
            WriteAttributeString("y1", GetFormatDouble(start.Y) + "%");
            WriteAttributeString("x2", GetFormatDouble(end.X) + "%");
            WriteAttributeString("y2", GetFormatDouble(end.Y) + "%");
            WriteAttributeString("spreadMethod", "pad");

            xmlWriter.WriteStartElement("stop");
            WriteAttributeString("offset", "0%");
            // Only R, G and B are written and stop-opacity is fixed at 1, so a color's alpha does
            // not reach the SVG.
            WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", fill.StartColor.R, fill.StartColor.G, fill.StartColor.B));
            WriteAttributeString("stop-opacity", "1");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("stop");
            WriteAttributeString("offset", "100%");
            WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", fill.EndColor.R, fill.EndColor.G, fill.EndColor.B));
            WriteAttributeString("stop-opacity", "1");
            xmlWriter.WriteEndElement();

            // Closes linearGradient after both stops so that they stay nested inside it.
            xmlWriter.WriteEndElement();
        }

        public void Visit(MultiStepLinearFill fill)
        {
            var start = fill.StartPoint * 100;
            var end = fill.EndPoint * 100;
            xmlWriter.WriteStartElement("linearGradient");
            WriteAttributeString("id", "linearGradient" + fillNumber);
            WriteAttributeString("x1", GetFormatDouble(start.X) + "%");
            WriteAttributeString("y1", GetFormatDouble(start.Y) + "%");
            WriteAttributeString("x2", GetFormatDouble(end.X) + "%");
            WriteAttributeString("y2", GetFormatDouble(end.Y) + "%");
            WriteAttributeString("spreadMethod", "pad");
            // Stops are written in collection order; an empty collection yields a gradient with no
            // stop elements.
            foreach (var stop in fill.Stops)
            {
                xmlWriter.WriteStartElement("stop");
                // The stop offset runs from 0 to 1, so it is scaled by 100, like the points,
                // before the "%" suffix.
                WriteAttributeString("offset", GetFormatDouble(stop.Offset * 100) + "%");
                var color = stop.Color;
                WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", color.R, color.G, color.B));
                WriteAttributeString("stop-opacity", "1");
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }
 
        public void Visit(RadialFill fill)
        {
            // Center, focal point and radius are all scaled by 100 into percentages, so a radius
            // of 0.5 becomes r="50%".
            var center = fill.Center * 100;
            var focus = fill.Focal * 100;
            var radius = fill.Radius * 100;
            xmlWriter.WriteStartElement("radialGradient");
            WriteAttributeString("id", "radialGradient" + fillNumber);
            WriteAttributeString("cx", GetFormatDouble(center.X) + "%");
            WriteAttributeString("cy", GetFormatDouble(center.Y) + "%");
            WriteAttributeString("fx", GetFormatDouble(focus.X) + "%");
            WriteAttributeString("fy", GetFormatDouble(focus.Y) + "%");
            // The radius is scaled by 100 like the points and written with a "%" suffix.
            WriteAttributeString("r", GetFormatDouble(radius) + "%");
            WriteAttributeString("spreadMethod", "pad");
            foreach (var stop in fill.Stops)
            {
                xmlWriter.WriteStartElement("stop");
                WriteAttributeString("offset", GetFormatDouble(stop.Offset * 100) + "%");
                var color = stop.Color;
                WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", color.R, color.G, color.B));
                WriteAttributeString("stop-opacity", "1");
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// A solid fill writes nothing, so no gradient element or id exists for it.
        /// </summary>
        public void Visit(SolidFill fill)
        {
        }
    }
}
