using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio {
	/// <summary>
	/// A font of the VDX FaceNames table; text cells name their font by its ID. The table holds
	/// common fonts; a font not in it is written as the first one.
	/// </summary>
	public class VisioFaceName {
		private const string DefaultUnicodeRanges = "-536858881 1073786111 9 0";
		private const string DefaultCharSets = "1073742335 -65536";

		public static readonly IList<VisioFaceName> Collection = new List<VisioFaceName> {
			new VisioFaceName(1, "Arial", "2 11 6 4 2 2 2 2 2 4"),
			new VisioFaceName(2, "Times New Roman", "2 2 6 3 5 4 5 2 3 4"),
			new VisioFaceName(3, "Courier New", "2 7 3 9 2 2 5 2 4 4"),
			new VisioFaceName(4, "Calibri", "2 15 5 2 2 2 4 3 2 4"),
			new VisioFaceName(5, "Segoe UI", "2 11 5 2 4 2 4 2 2 3"),
			new VisioFaceName(6, "Tahoma", "2 11 6 4 3 5 4 4 2 4"),
			new VisioFaceName(7, "Verdana", "2 11 6 4 3 5 4 4 2 4"),
		};

		private VisioFaceName(int id, string name, string panos) {
			ID = id;
			Name = name;
			Panos = panos;
			UnicodeRanges = DefaultUnicodeRanges;
			CharSets = DefaultCharSets;
			// TrueType font (Visio's usual flags value).
			Flags = 325;
		}

		public int ID { get; private set; }
		public string Name { get; private set; }
		public string UnicodeRanges { get; private set; }
		public string CharSets { get; private set; }
		public string Panos { get; private set; }
		public int Flags { get; private set; }

		/// <summary>
		/// The ID of the font's family, matched without regard to case.
		/// </summary>
		public static int ResolveFont(Font font) {
			var faceName = font == null ? null : Collection.FirstOrDefault(f => string.Equals(f.Name, font.FontFamily, StringComparison.OrdinalIgnoreCase));
			return (faceName ?? Collection[0]).ID;
		}
	}
}
