/*
 * Removes an item from a list and hands back a neighbouring item, for example to move a selection
 * after removal.
 */
using System;
using System.Collections.Generic;

namespace Belrelio
{
    public static class ListExtensions
    {
        /// <summary>
        /// Prefers the following element and falls back to the preceding one when the removed
        /// element is last. For [a,b,c], removing a or c returns b; lists with one or no elements
        /// return null.
        /// </summary>
        public static T RemoveAndSelect<T>(this IList<T> list, T element) where T : class
        {
            T result = null;
            if (list.Count > 1)
            {
                var index = list.IndexOf(element);
                if (index < list.Count - 1)
                {
                    result = list[index + 1];
                }
                else
                {
                    result = list[index - 1];
                }
            }
            list.Remove(element);

            return result;
        }
    }
}
