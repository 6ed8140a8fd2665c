/*
 * An ellipse shape that keeps its enclosing rectangle as Location and Size, replays itself through
 * DrawEllipse, and answers hit tests through GeometryUtilities, with separate helpers for the fill
 * test and the stroke test.
 */
namespace Belrelio.Drawing
{
    public sealed class EllipseVisual : ShapeVisualBase
    {
        public EllipseVisual(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
            : base(fill, pen)
        {
            this.Location = location;
            this.Size = size;
        }

        public Vector2D Location
        {
            get;
        }

        public Vector2D Size
        {
            get;
        }

        public override void Draw(IDrawingContext context)
        {
            context.DrawEllipse(this.Location, this.Size, this.Fill, this.Pen);
        }

        public override void Visit(IVisualVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override Rectangle2D GetBoundingBoxCore(IHitTestContext context)
        {
            // The bounds are exactly the Location/Size rectangle; the pen and the tolerance play
            // no part here.
            return new Rectangle2D(this.Location, this.Size);
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext context)
        {
            // Fill is not passed on, so the interior counts as a hit whether or not a fill is set.
            return GeometryUtilities.EllipseContains(this.Location, this.Size, point, tolerance);
        }

        public override bool HitTestStroke(Vector2D point, double tolerance, IHitTestContext context)
        {
            return GeometryUtilities.PointOnEllipse(this.Location, this.Size, point, tolerance);
        }
    }
}
