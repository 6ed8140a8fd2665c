/*
 * Dictionary helpers that read a key with TryGetValue, either adding a value built by a factory
 * when the key is missing or returning a fallback without changing the dictionary.
 */
using System;
using System.Windows;
using System.Collections.Generic;

namespace Belrelio
{
    public static class DictionaryExtensions
    {
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> create)
        {
            TValue value;

            if (!dictionary.TryGetValue(key, out value))
            {
                // The factory runs only on a miss and receives the missing key; its result is
                // stored, so later calls return it.
                value = create(key);
                dictionary.Add(key, value);
            }

            return value;
        }

        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            TValue value;

            if (!dictionary.TryGetValue(key, out value))
                value = defaultValue;

            return value;
        }
    }
}
