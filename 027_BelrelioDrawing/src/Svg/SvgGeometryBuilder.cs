/*
 * Writes a DrawingGeometry as bare SVG shape elements on the given XmlWriter, with no fill or
 * stroke colors, so they inherit the style of the enclosing element. BuildGeometry gives the
 * geometry a builder on that writer, and its Build call lands in one of the overrides. Groups nest
 * by calling BuildGeometry for each child on the same writer, and path segments are turned into
 * text by SvgSegmentBuilder.
 */
#region Using Directives

using System.Text;
using System.Xml;


#endregion

namespace Belrelio.Drawing.Svg {
	public class SvgGeometryBuilder : DrawingGeometryBuilder {
		private readonly XmlWriter xmlWriter;


		public SvgGeometryBuilder(XmlWriter xmlWriter) {
			this.xmlWriter = xmlWriter;
		}

		public static void BuildGeometry(XmlWriter xmlWriter, DrawingGeometry geometry) {
			SvgGeometryBuilder builder = new SvgGeometryBuilder(xmlWriter);
			geometry.Build(builder);
		}

		private void WriteAttributeString(string localName, double value) {
			xmlWriter.WriteAttributeString(localName, SvgDrawingContext.GetFormatDouble(value));
		}

		private void WriteAttributeString(string localName, string value) {
			xmlWriter.WriteAttributeString(localName, value);
		}

		#region Implementation of DrawingGeometryBuilder

		public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry) {
			// Location (10,20) with Size (40,10) gives cx 30, cy 25, rx 20 and ry 5.
			Vector2D center = ellipseGeometry.Location + ellipseGeometry.Size / 2;
			Vector2D size = ellipseGeometry.Size / 2;
			xmlWriter.WriteStartElement("ellipse");
			WriteAttributeString("cx", center.X);
			WriteAttributeString("cy", center.Y);
			WriteAttributeString("rx", size.X);
			WriteAttributeString("ry", size.Y);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// The single CornerRadius is written as both rx and ry.
		/// </summary>
		public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry) {
			xmlWriter.WriteStartElement("rect");
			WriteAttributeString("x", rectangleGeometry.Location.X);
			WriteAttributeString("y", rectangleGeometry.Location.Y);
			WriteAttributeString("width", rectangleGeometry.Size.X);
			WriteAttributeString("height", rectangleGeometry.Size.Y);
			WriteAttributeString("rx", rectangleGeometry.CornerRadius);
			WriteAttributeString("ry", rectangleGeometry.CornerRadius);
			xmlWriter.WriteEndElement();
		}

		public override void BuildPathGeometry(DrawingPathGeometry pathGeometry) {
			// Builds the path data as "M x,y", then each segment's text after a space, then " Z"
			// when the path is closed, for example "M 0,0 <segment> Z".
			StringBuilder sb = new StringBuilder(
			    string.Format("M {0},{1}", SvgDrawingContext.GetFormatDouble(pathGeometry.StartPoint.X),
									SvgDrawingContext.GetFormatDouble(pathGeometry.StartPoint.Y))
			    );

			foreach(DrawingSegment segment in pathGeometry.Segments) {
				sb.Append(' ');
				sb.Append(SvgSegmentBuilder.BuildSegment(segment));
			}
			if (pathGeometry.IsClosed)
				sb.Append(" Z");

			xmlWriter.WriteStartElement("path");
			WriteAttributeString("d", sb.ToString());
			// An unfilled path overrides the inherited fill with fill:none.
			if (!pathGeometry.IsFilled)
				WriteAttributeString("style", "fill:none");
			xmlWriter.WriteEndElement();
		}

		public override void BuildLineGeomtry(DrawingLineGeometry lineGeometry) {
			xmlWriter.WriteStartElement("line");
			WriteAttributeString("x1", lineGeometry.StartPoint.X);
			WriteAttributeString("y1", lineGeometry.StartPoint.Y);
			WriteAttributeString("x2", lineGeometry.EndPoint.X);
			WriteAttributeString("y2", lineGeometry.EndPoint.Y);
			xmlWriter.WriteEndElement();
		}

		public override void BuildGeomtryGroup(DrawingGeometryGroup geometryGroup) {
			xmlWriter.WriteStartElement("g");
			// The fill rule set on the g applies to all the children nested inside it.
			WriteAttributeString("fill-rule", TranslateFillRule(geometryGroup.FillRule));
			foreach(DrawingGeometry geometry in geometryGroup.SubGeometrys)
				BuildGeometry(xmlWriter, geometry);
			xmlWriter.WriteEndElement();
		}

		#endregion

		/// <summary>
		/// Any value other than NonZeroFillRule maps to evenodd.
		/// </summary>
		public string TranslateFillRule(DrawingFillRule drawingFillRule) {
			return (drawingFillRule == DrawingFillRule.NonZeroFillRule ? "nonzero" : "evenodd");
		}
	}
}
