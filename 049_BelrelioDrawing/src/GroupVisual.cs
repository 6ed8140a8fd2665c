/*
 * A plain container that draws its children in list order, so each later child is drawn after the
 * earlier ones; bounds and hit tests come from CompositeVisualBase.
 */
namespace Belrelio.Drawing
{
    using System.Collections.Generic;

    public sealed class GroupVisual : CompositeVisualBase
    {
        public GroupVisual(IEnumerable<Visual> children)
            : base(children)
        {
        }

        public override void Draw(IDrawingContext context)
        {
            foreach (var i in this.Children)
            {
                i.Draw(context);
            }
        }

        public override void Visit(IVisualVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
