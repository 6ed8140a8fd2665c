/*
 * Maps drawing coordinates to page units by scaling, and flips the vertical axis against the page
 * height.
 */
namespace Belrelio.Diagrams.Visio {
	public class VdxExportGeometryConverter : IVdxExportGeometryConverter {
		private readonly double pageHeight;
		private readonly double scale;

		public VdxExportGeometryConverter(double pageHeight, double scale) {
			this.pageHeight = pageHeight;
			this.scale = scale;
		}

		#region IVdxExportGeometryConverter Members

		public double ConvertX(double x) {
			return x * scale;
		}

		/// <summary>
		/// Measures y from the page bottom: pageHeight 100, y 30, scale 2 gives (100 - 30) * 2 =
		/// 140.
		/// </summary>
		public double ConvertY(double y) {
			return (pageHeight - y) * scale;
		}

		public double ConvertWidth(double width) {
			return width * scale;
		}

		public double ConvertHeight(double height) {
			return height * scale;
		}

		public Vector2D ConvertVector(Vector2D vector) {
			return new Vector2D(ConvertX(vector.X), ConvertY(vector.Y));
		}

		public Vector2D ConvertSize(Vector2D size) {
			return new Vector2D(ConvertWidth(size.X), ConvertHeight(size.Y));
		}

		#endregion
	}
}
