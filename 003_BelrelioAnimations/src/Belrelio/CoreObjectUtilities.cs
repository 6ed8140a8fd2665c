/*
 * Walks the Owner chain of CoreObject instances. IsOwnerOf tests whether an object appears
 * anywhere above an element. ContainsOwnerOf applies that test across a sequence, and GetAncestor
 * returns the nearest owner of a requested type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Belrelio
{
    public static class CoreObjectUtilities
    {
        public static bool ContainsOwnerOf(this IEnumerable<object> objects, CoreObject element)
        {
            foreach (var obj in objects)
            {
                if (IsOwnerOf(obj, element))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsOwnerOf(object owner, CoreObject element)
        {
            // The element itself is never compared; only its owners, its owners' owners, and so on
            // are checked. The comparison is by reference, and the walk stops when an Owner is
            // null.
            while (element.Owner != null)
            {
                if (element.Owner == owner)
                {
                    return true;
                }
                element = element.Owner;
            }
            return false;
        }

        public static CoreObject GetAncestor(this CoreObject element, Type ancestorType)
        {
            if (element.Owner == null)
            {
                return null;
            }
            // The nearest match wins. If the chain is element, then A, then B, and both A and B
            // fit the type, A is returned. When the root is reached without a match, the result is
            // null.
            if (ancestorType.GetTypeInfo().IsAssignableFrom(element.Owner.GetType().GetTypeInfo()))
            {
                return element.Owner;
            }
            return element.Owner.GetAncestor(ancestorType);
        }

        public static T GetAncestor<T>(this CoreObject element) where T: CoreObject
        {
            // Typed wrapper over the Type overload. The `as` cast only turns a non-matching result
            // into null; the search itself already filtered by T.
            return element.GetAncestor(typeof (T)) as T;
        }
    }
}
