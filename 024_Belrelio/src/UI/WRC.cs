/*
 * Caches objects per key through weak references. A lookup reuses the object while it is alive;
 * otherwise it calls the factory and stores a new weak reference. WRCS fixes the key type to
 * string.
 */
using System;
using System.Collections.Generic;
namespace Belrelio.UI;

public static class WRCS<TVal> where TVal : class
{
    public static TVal Load(string key, Func<string, TVal> createObject)
    {
        return WRC<string, TVal>.Load(key, createObject);
    }
}

public static class WRC<TKey, TVal> where TVal : class
{
    /// <summary>
    /// A key whose object has been collected stays in the dictionary until a later Load for that
    /// key replaces it.
    /// </summary>
    private static Dictionary<TKey, WeakReference<TVal>> objectDict = new();

    public static TVal Load(TKey key, Func<TKey, TVal> createObject)
    {
        TVal obj;

        if (!objectDict.ContainsKey(key) || !objectDict[key].TryGetTarget(out obj))
        {
            obj = createObject.Invoke(key);
            objectDict[key] = new WeakReference<TVal>(obj);
        }

        return obj;
    }
}
