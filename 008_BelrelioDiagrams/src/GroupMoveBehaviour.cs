/*
 * Move support for a group, worked out from its children. Snapping uses one box that covers the
 * children's boxes, and related elements are gathered from the children's own move behaviours,
 * which are resolved from the container on each call.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
namespace Belrelio.Diagrams
{
    [MoveBehaviour(typeof(Group))]
    public class GroupMoveBehaviour : ContainerMoveBehaviour<Group>
    {

        public override Rectangle2D? GetSnapBoundingBox()
        {
            var rc = new List<Rectangle2D>();
            foreach (var element in Element.Elements)
            {
                var absBehaviour = this.Container.Resolve<IMoveBehaviour>(element);
                var bb = absBehaviour.GetSnapBoundingBox();
                if (bb != null)
                    rc.Add(bb.Value);
            }
            Rectangle2D? rb = null;
            // If no child reports a box, which includes an empty group, the result stays null
            // rather than an empty union.
            if (rc.Count > 0)
                rb = Rectangle2D.UnionAll(rc);
            return rb;
        }

        public override IEnumerable<IDrawingElement> GetRelatedElements()
        {
            foreach (var e in Element.Elements)
            {
                // Link connections to subelements as well
                var behaviour = this.Container.Resolve<IMoveBehaviour>(e);
                foreach (var re in behaviour.GetRelatedElements())
                {
                    // Elements inside the group are skipped, as are related items that are not
                    // Element. Nothing is de-duplicated, so an outside element related to two
                    // children is yielded twice.
                    if (re is Element && !Element.Elements.Contains(re as Element))
                        yield return re;
                }
            }
        }
    }
}
