/*
 * Writes a fill pattern as an SVG gradient element through a visitor. Write makes a new visitor
 * holding the XmlWriter and the fill number, and the fill's Visit call picks the matching
 * overload. A LinearFill becomes a two-stop linearGradient, and a MultiStepLinearFill becomes a
 * linearGradient with one stop per entry. A RadialFill becomes a radialGradient, and a SolidFill
 * writes nothing. Each gradient id is its element name followed by the fill number, so other
 * markup can refer to the gradient by that number.
 */
using System.Xml;
using Belrelio.Drawing.Toolset;

namespace Belrelio.Drawing.Svg
{
    public class SvgFillPatternWriter : IFillPatternVisitor
    {
        /// <summary>
        /// Both fields are set only by Write, before dispatch, so each visitor instance writes at
        /// most one fill.
        /// </summary>
        private XmlWriter xmlWriter;
        /// <summary>
        /// This is appended to the element id, so fill 3 yields linearGradient3 or radialGradient3.
        /// Distinct numbers keep the ids in one document distinct.
        /// </summary>
        private int fillNumber;

        /// <summary>
        /// The element is written wherever the writer currently stands, so the caller must place
        /// the writer first.
        /// </summary>
        public static void Write(XmlWriter xmlWriter, FillPattern fill, int fillNumber)
        {
            var visitor = new SvgFillPatternWriter {xmlWriter = xmlWriter, fillNumber = fillNumber};
            fill.Visit(visitor);
        }

        private void WriteAttributeString(string localName, string value)
        {
            xmlWriter.WriteAttributeString(localName, value);
        }

        /// <summary>
        /// Delegates to SvgDrawingContext, so numbers in gradients are formatted the same way as
        /// numbers in the rest of the SVG output.
        /// </summary>
        public static string GetFormatDouble(double value)
        {
            return SvgDrawingContext.GetFormatDouble(value);
        }

        #region Implementation of IFillPatternVisitor

        public void Visit(LinearFill fill)
        {
            // With the pad spread method, the end colors fill the area beyond the gradient vector.
            // Only R, G and B of each color are written, and stop-opacity is fixed at 1.
            const string spreadMethodPad = "pad";
            const string offset100 = "100%";
            const string offset0 = "0%";
            const string stopOpacity = "1";
            
            // Scaling by 100 turns a point such as (0.25, 1) into the values 25 and 100, which are
            // written below as x1=25% and y1=100%.
            var startPointInPercents = fill.GetStartGradientPoint() * 100;
            var endPointInPercents = fill.GetEndGradientPoint() * 100;

            xmlWriter.WriteStartElement("linearGradient");
            WriteAttributeString("id", "linearGradient" + fillNumber);
            WriteAttributeString("x1", GetFormatDouble(startPointInPercents.X) + "%");
            WriteAttributeString("y1", GetFormatDouble(startPointInPercents.Y) + "%");
            WriteAttributeString("x2", GetFormatDouble(endPointInPercents.X) + "%");
            WriteAttributeString("y2", GetFormatDouble(endPointInPercents.Y) + "%");
            WriteAttributeString("spreadMethod", spreadMethodPad);

            // The start color goes at offset 0% and the end color at 100%, so this branch always
            // yields exactly two stops.
            xmlWriter.WriteStartElement("stop");
            WriteAttributeString("offset", offset0);
            WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", fill.StartColor.R, fill.StartColor.G, fill.StartColor.B));
            WriteAttributeString("stop-opacity", stopOpacity);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("stop");
            WriteAttributeString("offset", offset100);
            WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", fill.EndColor.R, fill.EndColor.G, fill.EndColor.B));
            WriteAttributeString("stop-opacity", stopOpacity);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }

        public void Visit(MultiStepLinearFill fill)
        {
            const string spreadMethodPad = "pad";
            const string stopOpacity = "1";

            // The points get the same scaling by 100 as in the two-color case, but here they are
            // read as properties rather than through methods.
            var startPointInPercents = fill.StartPoint * 100;
            var endPointInPercents = fill.EndPoint * 100;

            xmlWriter.WriteStartElement("linearGradient");
            WriteAttributeString("id", "linearGradient" + fillNumber);
            WriteAttributeString("x1", GetFormatDouble(startPointInPercents.X) + "%");
            WriteAttributeString("y1", GetFormatDouble(startPointInPercents.Y) + "%");
            WriteAttributeString("x2", GetFormatDouble(endPointInPercents.X) + "%");
            WriteAttributeString("y2", GetFormatDouble(endPointInPercents.Y) + "%");
            WriteAttributeString("spreadMethod", spreadMethodPad);

            // One stop element is written per entry, in the order the collection yields them. An
            // empty collection gives a gradient with no stops, which SVG paints as none.
            foreach (var stop in fill.Stops)
            {
                xmlWriter.WriteStartElement("stop");
                // The offset runs from 0 to 1, so it is scaled by 100 like the points.
                WriteAttributeString("offset", GetFormatDouble(stop.Offset * 100) + "%");
                var color = stop.Color;
                WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", color.R, color.G, color.B));
                WriteAttributeString("stop-opacity", stopOpacity);
                xmlWriter.WriteEndElement();
            }
            
            xmlWriter.WriteEndElement();
        }

        public void Visit(RadialFill fill)
        {
            const string spreadMethodPad = "pad";
            const string stopOpacity = "1";

            // The cx, cy, fx and fy attributes get the same scaling by 100, so a center of (0.5,
            // 0.5) writes cx=50% and cy=50%.
            var centerInPercents = fill.Center * 100;
            var focalInPercents = fill.Focal * 100;
            // The radius is multiplied by 100, like center and focal, before it gets a "%"
            // suffix.
            var radiusInPercents = fill.Radius * 100;

            xmlWriter.WriteStartElement("radialGradient");
            // The id has the "radialGradient" prefix that SvgFillPatternConverter refers to.
            WriteAttributeString("id", "radialGradient" + fillNumber);
            WriteAttributeString("cx", GetFormatDouble(centerInPercents.X) + "%");
            WriteAttributeString("cy", GetFormatDouble(centerInPercents.Y) + "%");
            WriteAttributeString("fx", GetFormatDouble(focalInPercents.X) + "%");
            WriteAttributeString("fy", GetFormatDouble(focalInPercents.Y) + "%");
            WriteAttributeString("r", GetFormatDouble(radiusInPercents) + "%");
            WriteAttributeString("spreadMethod", spreadMethodPad);

            // Stops are written as in the multi-step linear case, so an offset of 0.5 becomes 50%.
            foreach (var stop in fill.Stops)
            {
                xmlWriter.WriteStartElement("stop");
                WriteAttributeString("offset", GetFormatDouble(stop.Offset * 100) + "%");
                var color = stop.Color;
                WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", color.R, color.G, color.B));
                WriteAttributeString("stop-opacity", stopOpacity);
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// No element is written for a solid fill, so no gradient id with this fill number exists
        /// for it.
        /// </summary>
        public void Visit(SolidFill fill)
        {
        }

        #endregion
    }
}
