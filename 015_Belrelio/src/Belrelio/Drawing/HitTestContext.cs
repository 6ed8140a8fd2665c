/*
 * Adds hit testing to the default, cached DrawingContext; fill and stroke tests both check a
 * square of side twice the tolerance centred on the point, so (10, 10) with tolerance 2 tests the
 * 4 by 4 square from (8, 8).
 */
using Belrelio;
using Android.Graphics;

namespace Belrelio.Drawing
{
	public class HitTestContext : DrawingContext, IHitTestContext
	{
		public Rectangle2D ComputeBounds(DrawingGeometry geometry)
		{
			// Bounds come from the geometry itself, not from a built Android path.
			return geometry.BoundingBox;
		}

        public bool HitTestFill(DrawingGeometry geometry, Vector2D point, double tolerance)
        {
            return HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(point - new Vector2D(tolerance, tolerance), new Vector2D(tolerance * 2, tolerance*2)), geometry);
        }

        public bool HitTestStroke(DrawingGeometry geometry, Vector2D point, double tolerance)
        {
            return HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(point - new Vector2D(tolerance, tolerance), new Vector2D(tolerance * 2, tolerance * 2)), geometry);
        }

	}
}
