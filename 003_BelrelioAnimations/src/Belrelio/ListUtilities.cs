/*
 * Extension methods that edit an ordered list in place. They insert after an element, remove an
 * element while picking a neighbour to select next, and move an element one step up or down, with
 * matching Can checks. Every method finds the element with IndexOf, so it acts on the first equal
 * occurrence.
 */
using System.Collections.Generic;

namespace Belrelio
{
    public static class ListUtilities
    {
        public static T AddAfter<T>(this IList<T> list, T element, T newElement)
        {
            // If the element is absent, IndexOf gives -1, so the new element goes to index 0, the
            // front.
            var index = list.IndexOf(element)+1;
            list.Insert(index, newElement);
            return newElement;
        }

        public static T RemoveAndSelect<T>(this IList<T> list, T element) where T:class
        {
            T newSelection = null;
            // With zero or one item the result is null. Otherwise the next item is chosen, or the
            // previous one if the element is last. In [a,b,c], removing c selects b, and removing
            // a also selects b. An absent element in a longer list selects the first item.
            if (list.Count > 1)
            {
                var index = list.IndexOf(element);
                if (index < list.Count - 1)
                {
                    newSelection = list[index + 1];
                }
                else
                {
                    newSelection = list[index - 1];
                }
            }
            list.Remove(element);
            return newSelection;
        }

        public static T MoveUp<T>(this IList<T> list, T element)
        {
            var index = list.IndexOf(element);
            if (index == 0)
            {
                return element;
            }
            // Remove takes out the first occurrence, which sits at index. Inserting at index - 1
            // then shifts it one step up. In [a,b,c], moving c gives [a,b] and then [a,c,b].
            list.Remove(element);
            list.Insert(index - 1, element);
            return element;
        }

        public static bool CanMoveUp<T>(this IList<T> list, T element)
        {
            return list.Count > 1 && list.IndexOf(element) > 0;
        }

        [Command]
        public static T MoveDown<T>(this IList<T> list, T element)
        {
            var index = list.IndexOf(element);
            // The last element is returned unchanged. In [a,b,c], moving a down gives [b,c] and
            // then [b,a,c].
            if (index == list.Count - 1)
            {
                return element;
            }
            list.Remove(element);
            list.Insert(index + 1, element);
            return element;
        }

        public static bool CanMoveDown<T>(this IList<T> list, T element)
        {
            // False for a single-item list and for the last element.
            return list.Count > 1 && list.IndexOf(element) < (list.Count - 1);
        }
    }
}
