/*
 * Writes the SVG gradient definition for one fill at the writer's current position;
 * SvgDrawingContext.EndElementDraw calls Write inside its defs block with the number the matching
 * url reference received. Each id is the prefix the converter used plus that number, so both sides
 * must agree. Gradient points, radii and stop offsets are fractions scaled to percentages, and
 * every stop is written fully opaque. Solid, bitmap and hatch fills write nothing because they are
 * painted inline as colors.
 */
using System.Xml;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Writer class for svg fill.
	/// </summary>
	public class SvgFillPatternWriter : IFillPatternVisitor
	{
		private XmlWriter xmlWriter;
		private int fillNumber;

		/// <summary>
		/// A fresh visitor per fill holds the writer and number for the one Visit call the fill
		/// makes back.
		/// </summary>
		public static void Write(XmlWriter xmlWriter, FillPattern fill, int fillNumber)
		{
			var writer = new SvgFillPatternWriter();
			writer.xmlWriter = xmlWriter;
			writer.fillNumber = fillNumber;
			fill.Visit(writer);
		}

		private void WriteAttributeString(string localName, string value)
		{
			this.xmlWriter.WriteAttributeString(localName, value);
		}

		public static string GetFormatDouble(double value)
		{
			return SvgDrawingContext.GetFormatDouble(value);
		}

		/// <summary>
		/// Two stops at 0% and 100% carry the start and end colors. A start of (0,0.5) and end of
		/// (1,0.5) give x1 0%, y1 50%, x2 100%, y2 50%; pad keeps the end colors beyond the
		/// endpoints.
		/// </summary>
		public void Visit(LinearFill fill)
		{
			var startPoint = fill.GetStartGradientPoint() * 100;
			var endPoint = fill.GetEndGradientPoint() * 100;

			this.xmlWriter.WriteStartElement("linearGradient");

			this.WriteAttributeString("id", "linearGradient" + fillNumber);
			this.WriteAttributeString("x1", GetFormatDouble(startPoint.X) + "%");
			this.WriteAttributeString("y1", GetFormatDouble(startPoint.Y) + "%");
			this.WriteAttributeString("x2", GetFormatDouble(endPoint.X) + "%");
			this.WriteAttributeString("y2", GetFormatDouble(endPoint.Y) + "%");
			this.WriteAttributeString("spreadMethod", "pad");

			this.xmlWriter.WriteStartElement("stop");

			this.WriteAttributeString("offset", "0%");
			this.WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", fill.StartColor.R, fill.StartColor.G, fill.StartColor.B));
			this.WriteAttributeString("stop-opacity", "1");

			this.xmlWriter.WriteEndElement();

			this.xmlWriter.WriteStartElement("stop");

			this.WriteAttributeString("offset", "100%");
			this.WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", fill.EndColor.R, fill.EndColor.G, fill.EndColor.B));
			this.WriteAttributeString("stop-opacity", "1");

			this.xmlWriter.WriteEndElement();

			this.xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Stops are written in the fill's own order.
		/// </summary>
		public void Visit(MultiStepLinearFill fill)
		{
			var startPoint = fill.StartPoint * 100;
			var endPoint = fill.EndPoint * 100;

			this.xmlWriter.WriteStartElement("linearGradient");

			this.WriteAttributeString("id", "linearGradient" + fillNumber);
			this.WriteAttributeString("x1", GetFormatDouble(startPoint.X) + "%");
			this.WriteAttributeString("y1", GetFormatDouble(startPoint.Y) + "%");
			this.WriteAttributeString("x2", GetFormatDouble(endPoint.X) + "%");
			this.WriteAttributeString("y2", GetFormatDouble(endPoint.Y) + "%");
			this.WriteAttributeString("spreadMethod", "pad");

			foreach (var stop in fill.Stops)
			{
				this.xmlWriter.WriteStartElement("stop");

				// Stop offsets run from 0 to 1, so they are scaled by 100 like the points before
				// they get "%".
				this.WriteAttributeString("offset", GetFormatDouble(stop.Offset * 100) + "%");
				this.WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", stop.Color.R, stop.Color.G, stop.Color.B));
				this.WriteAttributeString("stop-opacity", "1");

				this.xmlWriter.WriteEndElement();
			}

			this.xmlWriter.WriteEndElement();
		}

		public void Visit(RadialFill fill)
		{
			var center = fill.Center * 100;
			// The focal point is written equal to the center.
			var focal = fill.Center * 100;
			var radius = fill.Radius * 100;

			this.xmlWriter.WriteStartElement("radialGradient");

			this.WriteAttributeString("id", "radialGradient" + fillNumber);
			this.WriteAttributeString("cx", GetFormatDouble(center.X) + "%");
			this.WriteAttributeString("cy", GetFormatDouble(center.Y) + "%");
			this.WriteAttributeString("fx", GetFormatDouble(focal.X) + "%");
			this.WriteAttributeString("fy", GetFormatDouble(focal.Y) + "%");
			// The radius is scaled by 100 like the center and focal point before it gets "%".
			this.WriteAttributeString("r", GetFormatDouble(radius) + "%");
			this.WriteAttributeString("spreadMethod", "pad");

			foreach (var stop in fill.Stops)
			{
				this.xmlWriter.WriteStartElement("stop");

				this.WriteAttributeString("offset", GetFormatDouble(stop.Offset * 100) + "%");
				this.WriteAttributeString("stop-color", string.Format("rgb({0},{1},{2})", stop.Color.R, stop.Color.G, stop.Color.B));
				this.WriteAttributeString("stop-opacity", "1");

				this.xmlWriter.WriteEndElement();
			}

			this.xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// EndElementDraw only queues fills whose converted text holds the number placeholder,
		/// which solid fills do not produce.
		/// </summary>
		public void Visit(SolidFill fill)
		{
			// nothing
		}

		/// <summary>
		/// Written as a color by SvgFillPatternConverter, so there is no definition to write.
		/// </summary>
		public void Visit(BitmapFill fill)
		{
		}

		public void Visit(HatchFill fill)
		{
		}
	}
}
