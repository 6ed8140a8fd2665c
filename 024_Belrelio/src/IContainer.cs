using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Belrelio
{
  /// <summary>
  /// Joins several sources (one actually) to be easily injected.
  /// </summary>
  public interface IContainer
  {
    /// <summary>
    /// Resolves certain type if it's already registered.
    /// </summary>
    object ResolveOptional(Type type);

    /// <summary>
    /// Resolves certain type.
    /// </summary>
    object Resolve(Type type);

    object Resolve(Type type, object key);

    /// <summary>
    /// Returns a non-generic sequence, so callers cast each item themselves.
    /// </summary>
    IEnumerable ResolveMany(Type type);
  }

  public static class IContainerExtensions
  {
    static public T ResolveOptional<T>(this IContainer container)
    {
      // A missing registration gives null, which is fine for reference types but throws for value
      // types T.
      return (T)container.ResolveOptional(typeof(T));
    }

    static public T Resolve<T>(this IContainer container)
    {
      return (T)container.Resolve(typeof(T));
    }

    static public T Resolve<T>(this IContainer container, object key)
    {
      return (T)container.Resolve(typeof(T), key);
    }

    static public IEnumerable<T> ResolveMany<T>(this IContainer container)
    {
      // Cast throws lazily during enumeration if an item is not a T.
      return container.ResolveMany(typeof(T)).Cast<T>();
    }

    /// <summary>
    /// A registration that resolves to null counts as not registered.
    /// </summary>
    static public bool IsRegistered(this IContainer container, Type type)
    {
      return container.ResolveOptional(type) != null;
    }
  }
}
