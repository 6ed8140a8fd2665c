/*
 * Writes a DrawingGeometry as SVG shape elements: BuildGeometry hands a builder to the geometry,
 * which calls back the Build* override for its kind. Shapes get only coordinates; fill and stroke
 * come from the g that SvgDrawingContext.OwnDrawGeometry wraps around them. Path data is assembled
 * by PathsToString with SvgSegmentBuilder for each segment, and a group of paths only is merged
 * into one path element so its fill rule acts across the subpaths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Belrelio.Drawing
{
	public class SvgGeometryBuilder : DrawingGeometryBuilder
	{
		private XmlWriter xmlWriter;
		public SvgGeometryBuilder(XmlWriter xmlWriter)
		{
			this.xmlWriter = xmlWriter;
		}

		public static void BuildGeometry(XmlWriter xmlWriter, DrawingGeometry geometry)
		{
			var builder = new SvgGeometryBuilder(xmlWriter);
			geometry.Build(builder);
		}

		private void WriteAttributeString(string localName, double value)
		{
			this.xmlWriter.WriteAttributeString(localName, SvgDrawingContext.GetFormatDouble(value));
		}

		private void WriteAttributeString(string localName, string value)
		{
			this.xmlWriter.WriteAttributeString(localName, value);
		}

		public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
		{
			// Location (0,0) and size (10,4) give center (5,2) and radii (5,2).
			var center = ellipseGeometry.Location + ellipseGeometry.Size / 2.0;
			var radius = ellipseGeometry.Size / 2.0;

			this.xmlWriter.WriteStartElement("ellipse");

			WriteAttributeString("cx", center.X);
			WriteAttributeString("cy", center.Y);
			WriteAttributeString("rx", radius.X);
			WriteAttributeString("ry", radius.Y);

			this.xmlWriter.WriteEndElement();
		}

		public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
		{
			this.xmlWriter.WriteStartElement("rect");

			WriteAttributeString("x", rectangleGeometry.Location.X);
			WriteAttributeString("y", rectangleGeometry.Location.Y);
			WriteAttributeString("width", rectangleGeometry.Size.X);
			WriteAttributeString("height", rectangleGeometry.Size.Y);
			// Corner radii are written even when 0.
			WriteAttributeString("rx", rectangleGeometry.CornerRadius);
			WriteAttributeString("ry", rectangleGeometry.CornerRadius);

			this.xmlWriter.WriteEndElement();
		}

		public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
		{
			var data = PathsToString(new[] { pathGeometry });

			this.xmlWriter.WriteStartElement("path");
			WriteAttributeString("d", data);

			// fill:none overrides the inherited fill for an unfilled path.
			if (!pathGeometry.IsFilled)
			{
				WriteAttributeString("style", "fill:none");
			}

			this.xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Each path becomes an absolute move to its start, its segment commands and Z when closed;
		/// a start of (0,0), one line to (10,0) and closing give "M 0,0 L 10,0 Z" after the outer
		/// spaces are trimmed.
		/// </summary>
		public string PathsToString(IEnumerable<DrawingPathGeometry> pathGeometries)
		{
			var result = new StringBuilder();

			foreach (var pathGeometry in pathGeometries)
			{
				result.Append($" M {SvgDrawingContext.GetFormatDouble(pathGeometry.StartPoint.X)},{SvgDrawingContext.GetFormatDouble(pathGeometry.StartPoint.Y)}");

				foreach (var segment in pathGeometry.Segments)
				{
					result.Append(' ');
					result.Append(SvgSegmentBuilder.BuildSegment(segment));
				}

				if (pathGeometry.IsClosed)
				{
					result.Append(" Z ");
				}
			}

			return result.ToString().Trim();
		}

		public override void BuildLineGeometry(DrawingLineGeometry lineGeometry)
		{
			this.xmlWriter.WriteStartElement("line");

			WriteAttributeString("x1", lineGeometry.StartPoint.X);
			WriteAttributeString("y1", lineGeometry.StartPoint.Y);
			WriteAttributeString("x2", lineGeometry.EndPoint.X);
			WriteAttributeString("y2", lineGeometry.EndPoint.Y);

			this.xmlWriter.WriteEndElement();
		}

		public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
		{
			// All is true for an empty group, which then writes nothing because of the length
			// check.
			if (geometryGroup.SubGeometrys.All(sg => sg is DrawingPathGeometry))
			{
				var pathGeometrys = geometryGroup.SubGeometrys.OfType<DrawingPathGeometry>().ToArray();

				if (pathGeometrys.Length > 0)
				{
					var data = PathsToString(pathGeometrys);

					this.xmlWriter.WriteStartElement("path");

					WriteAttributeString("fill-rule", this.TranslateFillRule(geometryGroup.FillRule));
					WriteAttributeString("d", data);

					// The first path alone decides whether the merged path is filled.
					if (!pathGeometrys[0].IsFilled)
					{
						WriteAttributeString("style", "fill:none");
					}

					this.xmlWriter.WriteEndElement();
				}
			}
			else
			{
				// Mixed groups put the fill rule on a g for the children to inherit and build each
				// child with a new builder on the same writer.
				this.xmlWriter.WriteStartElement("g");

				WriteAttributeString("fill-rule", this.TranslateFillRule(geometryGroup.FillRule));

				foreach (var subGeometry in geometryGroup.SubGeometrys)
				{
					BuildGeometry(xmlWriter, subGeometry);
				}

				this.xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// EvenOdd maps to evenodd; every other value falls back to nonzero.
		/// </summary>
		public string TranslateFillRule(DrawingFillRule drawingFillRule)
		{
			switch (drawingFillRule)
			{
				case DrawingFillRule.EvenOdd:
					return "evenodd";

				default:
					return "nonzero";
			}
		}
	}
}
