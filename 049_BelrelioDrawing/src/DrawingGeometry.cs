/*
 * Defines the contract every drawing geometry fulfils: rendering through a DrawingGeometryBuilder,
 * separate hit tests for the whole shape, its stroke and its fill, and a bounding box.
 */
namespace Belrelio.Drawing
{
    public abstract class DrawingGeometry
    {
        public abstract void Build(DrawingGeometryBuilder builder);

        public abstract bool HitTest(Vector2D point, double tolerance);
        public abstract bool HitTestStroke(Vector2D point, double tolerance);
        public abstract bool HitTestFill(Vector2D point);

        public abstract Rectangle2D BoundingBox
        {
            get;
        }
    }
}
