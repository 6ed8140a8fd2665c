using System;
using System.Collections;

namespace Belrelio
{
    public interface IContainer
    {
        object Resolve(Type objectType);
        object ResolveOptional(Type objectType);
        object Resolve(Type objectType, object key);
        /// <summary>
        /// Returns a non-generic sequence, so callers cast each item themselves.
        /// </summary>
        IEnumerable ResolveMany(Type objectType);
    }
}
