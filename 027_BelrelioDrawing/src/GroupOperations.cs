/*
 * Moves drawing elements between a parent composite and a group composite while keeping their
 * stacking order: Group takes shapes that share one parent into the group at the place of the
 * earliest one, and UnGroup puts a group's children back into its parent where the group stood.
 */
namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Class tat contains defnitions for grouping objects.
    /// </summary>
    public static class GroupOperations
    {
        /// <summary>
        /// Grouping shapes.
        /// </summary>
        /// <param name="shapes">Shape that we group.</param>
        /// <param name="group">Target composite shape.</param>
        public static void Group(IEnumerable<IDrawingElement> shapes, ICompositeDrawingElement group)
        {
            ICompositeDrawingElement parent = null;

            // At least one shape is needed, since both the parent and the insertion index come
            // from the shapes.
            foreach (var s in shapes)
            {
                if (parent == null)
                    parent = s.Parent;
                else if (parent != s.Parent)
                    throw new Exception("Can't group objects with different parents");
            }

            var newChildren = shapes.OrderBy(shape => parent.Elements.IndexOf(shape)).ToList();
            // The index is taken before removal: for [A,B,C,D] grouping D and B gives index 1,
            // leaving [A,G,C] with G holding [B,D].
            var newChildIndex = parent.Elements.IndexOf(newChildren[0]);
            foreach (var o in newChildren)
            {
                parent.Elements.Remove(o);
            }

            parent.Elements.Insert(newChildIndex, group);
            foreach (var o in newChildren)
            {
                group.Elements.Add(o);
            }
        }

        /// <summary>
        /// Un-group object.
        /// </summary>
        /// <param name="group">Group for ungrouping.</param>
        public static void UnGroup(ICompositeDrawingElement group)
        {
            var oldChildren = group.Elements.ToList();

            var oldParent = group.Parent;
            var groupIndex = oldParent.Elements.IndexOf(group);

            foreach (var o in oldChildren)
            {
                group.Elements.Remove(o);
            }

            oldParent.Elements.Remove(group);
            foreach (var o in oldChildren)
            {
                // For [A,G,C] with G holding [B,D], the children go in at 1 and 2, giving
                // [A,B,D,C].
                oldParent.Elements.Insert(groupIndex++, o);
            }
        }
    }
}
