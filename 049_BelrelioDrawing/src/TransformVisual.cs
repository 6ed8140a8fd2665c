/*
 * A group whose children are drawn and hit-tested under an affine transform. Draw wraps the
 * children in StartTransform and EndTransform; bounds map the children's combined box forward
 * through the transform, while hit tests map the point backward through the inverse and test the
 * children in their own coordinates.
 */
namespace Belrelio.Drawing
{
    using System.Collections.Generic;

    public class TransformVisual : CompositeVisualBase
    {
        public TransformVisual(IEnumerable<Visual> children, AffineTransform transform)
            : base(children)
        {
            this.Transform = transform;
        }

        public AffineTransform Transform
        {
            get;
        }

        public override void Draw(IDrawingContext context)
        {
            context.StartTransform(this.Transform);

            foreach (var i in this.Children)
            {
                i.Draw(context);
            }

            context.EndTransform();
        }

        public override void Visit(IVisualVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override Rectangle2D GetBoundingBoxCore(IHitTestContext context)
        {
            var result = base.GetBoundingBoxCore(context);
            var transform = this.Transform;

            // All four corners are mapped because a rotation or skew can move any of them to an
            // extreme; the four mapped points go to BuildByPoints. With no children the default
            // rectangle from the base is what gets mapped.
            return Rectangle2D.BuildByPoints(
                        transform.Apply(result.TopLeft),
                        transform.Apply(result.TopRight),
                        transform.Apply(result.BottomLeft),
                        transform.Apply(result.BottomRight));
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext context)
        {
            // The inverse is computed on every call, and the tolerance is passed on unchanged, so
            // it is measured in the children's coordinates.
            var transform = this.Transform.Inverse();

            var p = transform.Apply(point);

            foreach (var i in this.Children)
            {
                if (i.HitTest(p, tolerance, context))
                {
                    return true;
                }
            }

            return false;
        }

        public override bool HitTestStroke(Vector2D point, double tolerance, IHitTestContext context)
        {
            var transform = this.Transform.Inverse();

            var p = transform.Apply(point);

            foreach (var i in this.Children)
            {
                if (i.HitTestStroke(p, tolerance, context))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
