/*
 * Move behaviour for groups. Snapping uses the union of the members' snap boxes, and related
 * elements are collected from the members, leaving out the group's own members.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [MoveBehaviour(typeof(Group))]
    public class GroupMoveBehaviour : ContainerMoveBehaviour<Group>
    {
        /// <summary>
        /// Members whose behaviour returns null are skipped. If no member gives a box, null is
        /// returned rather than an empty rectangle.
        /// </summary>
        public override Rectangle2D? GetSnapBoundingBox()
        {
            var rects = new List<Rectangle2D>();

            foreach (var item in Element.Elements)
            {
                var rect = Container.Resolve<IMoveBehaviour>(item).GetSnapBoundingBox();
                if (rect != null)
                    rects.Add(rect.Value);
            }

            Rectangle2D? r = null;

            if (rects.Count > 0)
                r = Rectangle2D.UnionAll(rects);

            return r;
        }

        /// <summary>
        /// Yields each member's related elements that are Elements but not direct members of this
        /// group. Elements shared by several members are yielded once per member, since nothing
        /// removes duplicates.
        /// </summary>
        public override IEnumerable<IDrawingElement> GetRelatedElements()
        {
            foreach (Element item in Element.Elements)
                foreach (IDrawingElement el in Container.Resolve<IMoveBehaviour>(item).GetRelatedElements())
                    if(el is Element && !Element.Elements.Contains(el as Element))
                        yield return el;
        }
    }
}
