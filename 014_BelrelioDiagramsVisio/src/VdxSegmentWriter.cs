using System;
using System.Collections.Generic;
using System.Xml;

namespace Belrelio.Diagrams.Visio {
	/// <summary>
	/// Writes points of one group's geometry. A point drawn in the element's own coordinates is
	/// taken through the drawing transform to the page, then made relative to the group box with
	/// the Y axis turned up, and scaled to Visio units.
	/// </summary>
	public class VdxSegmentWriter : VdxWriter {
		private readonly Rectangle2D boundingBox;
		private readonly AffineTransform transform;
		private readonly IVdxExportGeometryConverter converter;

		internal VdxSegmentWriter(XmlWriter xml, Dictionary<string, int> lastIds, Rectangle2D boundingBox, AffineTransform transform, IVdxExportGeometryConverter converter)
			: base(xml, lastIds) {
			this.boundingBox = boundingBox;
			this.transform = transform;
			this.converter = converter;
		}

		/// <summary>
		/// Group width and height in Visio units.
		/// </summary>
		private double Width {
			get { return converter.ConvertWidth(boundingBox.Width); }
		}

		private double Height {
			get { return converter.ConvertHeight(boundingBox.Height); }
		}

		/// <summary>
		/// A point in the element's drawing coordinates to the group's Visio coordinates.
		/// </summary>
		public Vector2D TransformVector(Vector2D vector) {
			return TransformExternalVector(transform.Apply(vector));
		}

		/// <summary>
		/// A point already in page coordinates (e.g. a port) to the group's Visio coordinates.
		/// </summary>
		private Vector2D TransformExternalVector(Vector2D vector) {
			return new Vector2D(converter.ConvertWidth(vector.X - boundingBox.Left), converter.ConvertHeight(boundingBox.Bottom - vector.Y));
		}

		/// <summary>
		/// Writes the point as two cells whose formulas follow the sheet's size, e.g.
		/// F="Sheet.3!Width*0.25"; the prefix names the sheet, empty for the shape's own.
		/// </summary>
		public void WriteVector(string nameX, string nameY, Vector2D vector, string prefix) {
			WriteConverted(nameX, nameY, TransformVector(vector), prefix);
		}

		public void WriteExternalVector(string nameX, string nameY, Vector2D vector) {
			WriteConverted(nameX, nameY, TransformExternalVector(vector), string.Empty);
		}

		private void WriteConverted(string nameX, string nameY, Vector2D point, string prefix) {
			WriteRelativeCell(nameX, point.X, Width, prefix + "Width");
			WriteRelativeCell(nameY, point.Y, Height, prefix + "Height");
		}

		/// <summary>
		/// A zero size gives a plain value, since no factor of it can be written.
		/// </summary>
		private void WriteRelativeCell(string name, double value, double size, string sizeName) {
			if (Math.Abs(size) < 1e-12) {
				WriteElement(name, value);
			} else {
				WriteFElement(name, sizeName + "*" + FormatDouble(value / size), value);
			}
		}
	}
}
