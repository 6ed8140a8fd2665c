/*
 * Describes an ellipse by the rectangle that encloses it, and that rectangle is also its bounding
 * box. It passes itself to a DrawingGeometryBuilder for rendering and hands hit tests to
 * GeometryUtilities.
 */
namespace Belrelio.Drawing
{
    public class DrawingEllipseGeometry : DrawingGeometry
    {
        public DrawingEllipseGeometry()
        { }

        public DrawingEllipseGeometry(Vector2D location, Vector2D size)
        {
            this.Location = location;
            this.Size = size;
        }

        public Vector2D Location
        {
            get; set;
        }

        public Vector2D Size
        {
            get; set;
        }

        /// <summary>
        /// Double dispatch: the builder receives the concrete type through its ellipse-specific
        /// method.
        /// </summary>
        public override void Build(DrawingGeometryBuilder builder)
        {
            builder.BuildEllipseGeometry(this);
        }

        public override Rectangle2D BoundingBox
        {
            get
            {
                return new Rectangle2D(this.Location, this.Size);
            }
        }

        public override bool HitTest(Vector2D point, double tolerance)
        {
            return GeometryUtilities.EllipseContains(this.Location, this.Size, point, tolerance);
        }

        public override bool HitTestStroke(Vector2D point, double tolerance)
        {
            return GeometryUtilities.PointOnEllipse(this.Location, this.Size, point, tolerance);
        }

        /// <summary>
        /// Uses the same containment test as HitTest, but with a tolerance of 0.
        /// </summary>
        public override bool HitTestFill(Vector2D point)
        {
            return GeometryUtilities.EllipseContains(this.Location, this.Size, point, 0);
        }
    }
}
