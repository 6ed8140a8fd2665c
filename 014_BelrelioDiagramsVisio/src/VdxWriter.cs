using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Belrelio.Diagrams.Visio {
	/// <summary>
	/// Writes the elements of a VDX (Visio XML drawing) file: containers, cells with a value and
	/// an optional formula (F) or unit, and numbered rows (IX) and sheets (ID).
	/// </summary>
	public class VdxWriter {
		/// <summary>
		/// Last ID given per element name; shared with the segment writers made from this writer,
		/// so IDs stay unique within the file.
		/// </summary>
		private readonly Dictionary<string, int> lastIds;

		public VdxWriter(XmlWriter xml)
			: this(xml, new Dictionary<string, int>()) {
		}

		protected VdxWriter(XmlWriter xml, Dictionary<string, int> lastIds) {
			Xml = xml;
			this.lastIds = lastIds;
		}

		public XmlWriter Xml { get; private set; }

		/// <summary>
		/// Values are written in the invariant culture without exponent, since the reader parses
		/// them with NumberStyles.Number.
		/// </summary>
		internal static string FormatDouble(double value) {
			if (double.IsNaN(value) || double.IsInfinity(value)) {
				value = 0;
			}
			return value.ToString("0.###############", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Opens an element that is closed when the result is disposed.
		/// </summary>
		public IDisposable Container(string name) {
			Xml.WriteStartElement(name);
			return new ContainerCloser(Xml);
		}

		/// <summary>
		/// A row or section with its index, e.g. &lt;Geom IX="0"&gt;.
		/// </summary>
		public IDisposable ContainerIx(string name, int ix) {
			var container = Container(name);
			WriteAttribute("IX", ix);
			return container;
		}

		/// <summary>
		/// A sheet with the next free ID for this element name, starting at 1; GetLastId gives it
		/// back.
		/// </summary>
		public IDisposable ContainerId(string name) {
			int id;
			lastIds.TryGetValue(name, out id);
			id++;
			lastIds[name] = id;
			var container = Container(name);
			WriteAttribute("ID", id);
			return container;
		}

		public int GetLastId(string name) {
			int id;
			lastIds.TryGetValue(name, out id);
			return id;
		}

		public void WriteAttribute(string name, string value) {
			Xml.WriteAttributeString(name, value ?? string.Empty);
		}

		public void WriteAttribute(string name, int value) {
			WriteAttribute(name, value.ToString(CultureInfo.InvariantCulture));
		}

		public void WriteElement(string name, string value) {
			Xml.WriteElementString(name, value ?? string.Empty);
		}

		public void WriteElement(string name, int value) {
			WriteElement(name, value.ToString(CultureInfo.InvariantCulture));
		}

		public void WriteElement(string name, double value) {
			WriteElement(name, FormatDouble(value));
		}

		/// <summary>
		/// A cell whose value is in inches but shown in the given unit (MM, PT, ...).
		/// </summary>
		public void WriteElement(string name, double value, string unit) {
			Xml.WriteStartElement(name);
			WriteAttribute("Unit", unit);
			Xml.WriteString(FormatDouble(value));
			Xml.WriteEndElement();
		}

		/// <summary>
		/// A cell with a formula and the value that the formula gives at export time.
		/// </summary>
		public void WriteFElement(string name, string formula, double value) {
			Xml.WriteStartElement(name);
			WriteAttribute("F", formula);
			Xml.WriteString(FormatDouble(value));
			Xml.WriteEndElement();
		}

		/// <summary>
		/// A writer for geometry that lies inside the given group box and is drawn with the given
		/// transform; it writes to the same XML.
		/// </summary>
		public VdxSegmentWriter CreateSegmentWriter(Rectangle2D boundingBox, AffineTransform transform, IVdxExportGeometryConverter converter) {
			return new VdxSegmentWriter(Xml, lastIds, boundingBox, transform, converter);
		}

		private class ContainerCloser : IDisposable {
			private XmlWriter xml;

			public ContainerCloser(XmlWriter xml) {
				this.xml = xml;
			}

			public void Dispose() {
				if (xml != null) {
					xml.WriteEndElement();
					xml = null;
				}
			}
		}
	}
}
