/*
 * A rectangle with optional rounded corners, drawn with a fill and a pen. Bounds and hit tests use
 * the plain Location/Size rectangle, so CornerRadius changes only drawing, and a point in the area
 * a rounded corner cuts off still counts as a hit.
 */
namespace Belrelio.Drawing
{
    using System;

    public sealed class RectangleVisual : ShapeVisualBase
    {
        public RectangleVisual(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
            : base(fill, pen)
        {
            this.Location = location;
            this.Size = size;
            this.CornerRadius = cornerRadius;
        }

        public Vector2D Location
        {
            get;
        }

        public Vector2D Size
        {
            get;
        }

        public double CornerRadius
        {
            get;
        }

        public override void Draw(IDrawingContext context)
        {
            context.DrawRectangle(this.Location, this.Size, this.CornerRadius, this.Fill, this.Pen);
        }

        public override void Visit(IVisualVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override Rectangle2D GetBoundingBoxCore(IHitTestContext context)
        {
            return new Rectangle2D(this.Location, this.Size);
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext context)
        {
            // Same enlargement as ImageVisual: each side moves out by the tolerance, so with
            // tolerance 1 a point 0.5 outside the left edge still hits.
            var bounds = new Rectangle2D(this.Location - new Vector2D(tolerance, tolerance), this.Size + new Vector2D(tolerance * 2.0, tolerance * 2.0));

            return bounds.Contains(point);
        }

        public override bool HitTestStroke(Vector2D point, double tolerance, IHitTestContext context)
        {
            var bounds = new Rectangle2D(this.Location, this.Size);

            // Only the border, within tolerance, counts for the stroke; a point in the middle
            // misses.
            return bounds.IsPointOnBorder(point, tolerance);
        }
    }
}
