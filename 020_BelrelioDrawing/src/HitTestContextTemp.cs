/*
 * Answers bounds and hit-test queries from geometry data alone, and inherits text and image
 * measuring from XamlFontAnalyzerProvider. Both hit tests give identical answers, because each one
 * checks the same square around the point.
 */
using System.Windows;
using System.Windows.Controls;
using SharpDX.DirectWrite;

namespace Belrelio.Drawing
{
	public class HitTestContextTemp : XamlFontAnalyzerProvider, IHitTestContext, ITextMeasure
	{
		public Rectangle2D ComputeBounds(DrawingGeometry geometry)
		{
			// Returns the geometry's stored bounding box without computing it.
			return geometry.BoundingBox;
		}

		public bool HitTestFill(DrawingGeometry geometry, Vector2D point, double tolerance)
		{
			// Builds a square of side 2×tolerance centred on the point: point (10,10) with
			// tolerance 2 gives position (8,8) and extent (4,4).
			return HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(point - new Vector2D(tolerance, tolerance), new Vector2D(tolerance * 2, tolerance * 2)), geometry);
		}

		public bool HitTestStroke(DrawingGeometry geometry, Vector2D point, double tolerance)
		{
			return HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(point - new Vector2D(tolerance, tolerance), new Vector2D(tolerance * 2, tolerance * 2)), geometry);
		}
	}
}
