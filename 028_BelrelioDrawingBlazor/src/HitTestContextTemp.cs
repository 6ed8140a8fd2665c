/*
 * Answers hit-test and bounds queries for drawing geometry. Bounds come straight from the
 * geometry's bounding box. Fill and stroke tests both check a square around the point against the
 * geometry, and measuring calls return fixed sizes.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace Belrelio.Drawing.Blazor
{
    public class HitTestContextTemp : IHitTestContext, ITextMeasure
    {
        public Rectangle2D ComputeBounds(DrawingGeometry geometry)
        {
            return geometry.BoundingBox;
        }

        public bool HitTestFill(DrawingGeometry geometry, Vector2D point, double tolerance)
        {
            // The tolerance becomes a square of side 2*tolerance centred on the point. Point
            // (10,10) with tolerance 2, for example, tests the 4x4 square whose corner is at
            // (8,8).
            return HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(point - new Vector2D(tolerance, tolerance), new Vector2D(tolerance * 2, tolerance * 2)), geometry, null);
        }

        public bool HitTestStroke(DrawingGeometry geometry, Vector2D point, double tolerance)
        {
            // Builds the same square as HitTestFill and calls the same tester with the same
            // arguments.
            return HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(point - new Vector2D(tolerance, tolerance), new Vector2D(tolerance * 2, tolerance * 2)), geometry, null);
        }

        public ImageSize MeasureImage(ImageData image)
        {
            return new ImageSize(new Vector2D(100, 100), 100, 100, 96);
        }

        public Vector2D MeasureText(string text, Font font, TextFormat textFormat = null)
        {
            return new Vector2D(100, 100);
        }

        public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = null)
        {
            return new Vector2D(100, 100);
        }

        public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null)
        {
            return new Vector2D(100, 100);
        }
    }
}
