/*
 * A filled and stroked path whose bounds and hit tests are handed to the hit-test context. Both
 * hit tests first reject points outside the bounding box grown by the tolerance, then ask the
 * context for an exact test against the geometry.
 */
namespace Belrelio.Drawing
{
    using System;
    using System.Linq;

    public class GeometryVisual : ShapeVisualBase
    {
        public GeometryVisual(DrawingGeometry geometry, FillPattern fill, Pen pen)
            : base(fill, pen)
        {
            this.Geometry = geometry;
        }

        public DrawingGeometry Geometry
        {
            get;
        }

        public override void Draw(IDrawingContext context)
        {
            context.DrawGeometry(this.Geometry, this.Fill, this.Pen);
        }

        public override void Visit(IVisualVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override Rectangle2D GetBoundingBoxCore(IHitTestContext context)
        {
            // Computed once and then cached by Visual.GetBoundingBox, which both hit tests below
            // call.
            return context.ComputeBounds(this.Geometry);
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext context)
        {
            var bounds = this.GetBoundingBox(context);
            // Inflating by the tolerance keeps points just outside the outline, yet still within
            // tolerance of the stroke, from being rejected early.
            bounds = bounds.Inflate(tolerance);
            if (bounds.Contains(point))
            {
                // Without a fill only the outline counts, so the test falls back to the stroke.
                if (this.Fill != null)
                {
                    return context.HitTestFill(this.Geometry, point, tolerance);
                }
                else
                {
                    return context.HitTestStroke(this.Geometry, point, tolerance);
                }
            }
            else
            {
                return false;
            }
        }

        public override bool HitTestStroke(Vector2D point, double tolerance, IHitTestContext context)
        {
            var bounds = this.GetBoundingBox(context);
            bounds = bounds.Inflate(tolerance);
            if (bounds.Contains(point))
            {
                return context.HitTestStroke(this.Geometry, point, tolerance);
            }
            else
            {
                return false;
            }
        }
    }
}
