/*
 * Computes geometry bounds and hit tests a point against fill or stroke within a tolerance,
 * besides measuring text.
 */
namespace Belrelio.Drawing;

public interface IHitTestContext : ITextMeasure
{
    Rectangle2D ComputeBounds(DrawingGeometry geometry);
    bool HitTestFill(DrawingGeometry geometry, Vector2D point, double tolerance);
    bool HitTestStroke(DrawingGeometry geometry, Vector2D point, double tolerance);
}
