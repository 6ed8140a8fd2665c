/*
 * Picks one best element from a sequence using a comparison supplied by the caller.
 */
using System;
using System.Collections.Generic;

namespace Belrelio
{
    public static class LinqExtensions
    {
        /// <summary>
        /// compare(candidate, currentBest) returns true when the candidate should replace the best.
        /// The first element is taken unconditionally, and an empty sequence returns default(T).
        /// </summary>
        public static T GetBestMatch<T>(this IEnumerable<T> elements, Func<T, T, bool> compare)
        {
            var empty = true;
            var best = default(T);
            foreach (var item in elements)
            {
                if (empty || compare(item, best))
                {
                    best = item;
                    empty = false;
                }
            }

            return best;
        }
    }
}
