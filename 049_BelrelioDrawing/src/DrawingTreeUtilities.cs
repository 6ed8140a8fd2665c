/*
 * Stateless extension helpers that walk a drawing element tree in two directions. Downward walks
 * recurse through ICompositeDrawingElement.Elements to search, flatten, collect leaves, flatten
 * only layers, or number elements. Upward walks follow Parent to find ancestors, combine lock and
 * visibility flags, and climb out of nested groups. IRootDrawingElement marks the top of the tree
 * for the inward and outward helpers, and InsertElement uses the root's current layer.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Belrelio.Drawing
{
    public static class DrawingTreeUtilities
    {
        /// <summary>
        /// Depth-first search comparing with ==, so it matches by reference unless the element type
        /// overloads the operator. It stops at the first hit.
        /// </summary>
        public static bool ContainsInTree(this IEnumerable<IDrawingElement> list, IDrawingElement element)
        {
            foreach (var el in list)
            {
                if (element == el)
                    return true;
                if (el is ICompositeDrawingElement cel && ContainsInTree(cel.Elements, element))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Lazy pre-order flattening: each element is yielded before its children. For a list [L]
        /// where L holds A and group B, and B holds C, the order is L, A, B, C.
        /// </summary>
        public static IEnumerable<IDrawingElement> GetItemsInTree(this IEnumerable<IDrawingElement> list)
        {
            return GetItems(list);

            static IEnumerable<IDrawingElement> GetItems(IEnumerable<IDrawingElement> list)
            {
                foreach (var el in list)
                {
                    yield return el;

                    if (el is ICompositeDrawingElement cel)
                    {
                        foreach (var sel in GetItems(cel.Elements))
                            yield return sel;
                    }
                }
            }
        }

        /// <summary>
        /// Composites with children are never yielded themselves, only their descendants are. A
        /// composite with an empty Elements list counts as a leaf and is yielded.
        /// </summary>
        public static IEnumerable<IDrawingElement> GetLeafsInTree(this IEnumerable<IDrawingElement> list)
        {
            return GetItems(list);

            static IEnumerable<IDrawingElement> GetItems(IEnumerable<IDrawingElement> list)
            {
                foreach (var el in list)
                {
                    if (el is ICompositeDrawingElement cel && cel.Elements.Count > 0)
                    {
                        foreach (var sel in GetItems(cel.Elements))
                            yield return sel;
                    }
                    else
                        yield return el;
                }
            }
        }

        /// <summary>
        /// Only ILayer levels are dissolved. Groups and other composites are yielded whole, without
        /// descending into them.
        /// </summary>
        public static IEnumerable<IDrawingElement> GetAllButLayers(this IEnumerable<IDrawingElement> list)
        {
            foreach (var el in list)
            {
                if (el is ILayer layer)
                {
                    foreach (var i in layer.Elements.GetAllButLayers())
                    {
                        yield return i;
                    }
                }
                else
                    yield return el;
            }
        }

        /// <summary>
        /// The search starts at Parent, so the element itself never matches. It returns null when
        /// the top is reached without a match. IsAssignableFrom lets derived types and implementing
        /// types match ancestorType.
        /// </summary>
        public static IDrawingElement GetAncestor(this IDrawingElement element, System.Type ancestorType)
        {
            if (element.Parent == null)
                return null;
            if (ancestorType.GetTypeInfo().IsAssignableFrom(element.Parent.GetType().GetTypeInfo()))
                return element.Parent;

            return GetAncestor(element.Parent, ancestorType);
        }

        public static T GetAncestor<T>(this IDrawingElement element) where T : class, IDrawingElement
        {
            return element.GetAncestor(typeof(T)) as T;
        }

        /// <summary>
        /// True when the second argument is a parent of element at any level above it. It is false
        /// when both arguments are the same element.
        /// </summary>
        public static bool IsAncestorOf(this IDrawingElement element, IDrawingElement ancestor)
        {
            for (var parent = element; parent.Parent != null; parent = parent.Parent)
            {
                if (parent.Parent == ancestor)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// An empty sequence returns true. Otherwise it returns false as soon as an element's
        /// Parent differs from the parent recorded so far.
        /// </summary>
        public static bool HaveSameParent(IEnumerable<IDrawingElement> elements)
        {
            ICompositeDrawingElement parent = null;
            foreach (var element in elements)
            {
                if (parent == null)
                    parent = element.Parent;
                else if (parent != element.Parent)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// An element counts as locked if it or any ancestor has IsLocked set.
        /// </summary>
        public static bool IsActualLocked(this IDrawingElement element)
        {
            if (element.IsLocked)
            {
                return true;
            }
            if (element.Parent != null)
            {
                return element.Parent.IsActualLocked();
            }
            return false;
        }

        /// <summary>
        /// An element counts as visible only if it and every ancestor have IsVisible set.
        /// </summary>
        public static bool IsActualVisible(this IDrawingElement element)
        {
            if (!element.IsVisible)
            {
                return false;
            }
            if (element.Parent != null)
            {
                return element.Parent.IsActualVisible();
            }
            return true;
        }

        public static bool IsNullOrRoot(this IDrawingElement element) => element is null || element is IRootDrawingElement;

        /// <summary>
        /// Maps the root to null and passes every other value through, null included.
        /// </summary>
        public static IDrawingElement Inward(this IDrawingElement element) => element is IRootDrawingElement ? null : element;

        /// <summary>
        /// Climbs while the parent is an IGroup and returns the outermost enclosing group. For a
        /// shape in group G1 inside group G2 on a layer, the result is G2. A shape directly on a
        /// layer returns itself.
        /// </summary>
        public static IDrawingElement Outward(this IDrawingElement element)
        {
            if (element is IRootDrawingElement || element == null)
            {
                return null;
            }

            var result = element;
            while (result.Parent is IGroup)
            {
                result = result.Parent;
            }
            return result;
        }

        /// <summary>
        /// Lazily yields the element, then each enclosing group in turn, and stops at the first
        /// parent that is not a group. A root or a null element yields nothing.
        /// </summary>
        public static IEnumerable<IDrawingElement> OutwardAll(this IDrawingElement element)
        {
            if (element is IRootDrawingElement)
            {
                yield break;
            }

            var result = element;

            while (result != null)
            {
                yield return result;
                result = result.Parent as IGroup;
            }
        }

        /// <summary>
        /// New elements go into the root's current layer when one is set, otherwise directly into
        /// the root.
        /// </summary>
        public static void InsertElement(this IRootDrawingElement root, IDrawingElement element)
        {
            if (root.CurrentLayer == null)
            {
                root.Elements.Add(element);
            }
            else
            {
                root.CurrentLayer.Elements.Add(element);
            }
        }

        /// <summary>
        /// Counts pre-order positions. The index is incremented before each comparison, so the
        /// first child is position 1. It returns true once the element is found, leaving index at
        /// its position.
        /// </summary>
        static bool GetGlobalIndex(ICompositeDrawingElement current, IDrawingElement element, ref int index)
        {
            foreach (var child in current.Elements)
            {
                index++;
                if (child == element)
                {
                    return true;
                }
                if (child is ICompositeDrawingElement compositeDrawingElement)
                {
                    if (GetGlobalIndex(compositeDrawingElement, element, ref index))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// For root children A, G and C, where G holds B, the results are A 1, G 2, B 3 and C 4. An
        /// element not in the tree yields the total number of elements visited.
        /// </summary>
        public static int GetGlobalIndex(this IRootDrawingElement root, IDrawingElement element)
        {
            int index = 0;
            GetGlobalIndex(root, element, ref index);
            return index;
        }
    }
}
