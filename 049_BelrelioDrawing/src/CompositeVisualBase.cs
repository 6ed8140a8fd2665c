/*
 * Base for visuals that hold an ordered list of child visuals. Bounds are the children's boxes
 * combined in order, and each hit test succeeds as soon as any child reports a hit; subclasses add
 * Draw and Visit.
 */
namespace Belrelio.Drawing
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    public abstract class CompositeVisualBase : Visual
    {
        public CompositeVisualBase(IEnumerable<Visual> children)
        {
            // ToArray takes a snapshot, so later changes to the source list do not reach Children;
            // a null sequence makes ToArray throw.
            this.Children = new ReadOnlyCollection<Visual>(children.ToArray());
        }

        public IReadOnlyList<Visual> Children
        {
            get;
        }

        protected override Rectangle2D GetBoundingBoxCore(IHitTestContext context)
        {
            if (this.Children.Count > 0)
            {
                // Seeds with the first child's box and joins the rest with the | operator, e.g.
                // three children give (b0 | b1) | b2.
                var result = this.Children[0].GetBoundingBox(context);

                for (int i = 1; i < this.Children.Count; i++)
                {
                    result = result | this.Children[i].GetBoundingBox(context);
                }

                return result;
            }
            else
            {
                return default(Rectangle2D);
            }
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext context)
        {
            foreach (var i in this.Children)
            {
                if (i.HitTest(point, tolerance, context))
                {
                    return true;
                }
            }

            return false;
        }

        public override bool HitTestStroke(Vector2D point, double tolerance, IHitTestContext context)
        {
            foreach (var i in this.Children)
            {
                if (i.HitTestStroke(point, tolerance, context))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
