/*
 * Translates between WPF's key enumeration and the library's own Key enumeration using two
 * dictionaries, one per direction, filled once by the static constructor. Every registration adds
 * the same pair to both maps, so each map stays the exact inverse of the other. A lookup that
 * misses either map returns None instead of throwing.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace Belrelio.Drawing
{
    public static class KeyConvert
    {
        /// <summary>
        /// Maps WPF keys to library keys; keyToInputKey holds the same pairs reversed.
        /// </summary>
        private static Dictionary<System.Windows.Input.Key, Key> inputKeyToKey;
        private static Dictionary<Key, System.Windows.Input.Key> keyToInputKey;

        static KeyConvert()
        {
            inputKeyToKey = new Dictionary<System.Windows.Input.Key, Key>();
            keyToInputKey = new Dictionary<Key, System.Windows.Input.Key>();
            InitKeys();
        }

        /// <summary>
        /// Keys that are not registered here, such as digits, convert to None in both directions.
        /// </summary>
        private static void InitKeys()
        {
            RegisterKey(Key.None, System.Windows.Input.Key.None);
            RegisterKey(Key.Return, System.Windows.Input.Key.Return);
            RegisterKey(Key.Escape, System.Windows.Input.Key.Escape);
            RegisterKey(Key.Left, System.Windows.Input.Key.Left);
            RegisterKey(Key.Right, System.Windows.Input.Key.Right);
            RegisterKey(Key.Up, System.Windows.Input.Key.Up);
            RegisterKey(Key.Down, System.Windows.Input.Key.Down);
            RegisterKey(Key.Space, System.Windows.Input.Key.Space);
            RegisterKey(Key.Delete, System.Windows.Input.Key.Delete);
            RegisterKey(Key.Tab, System.Windows.Input.Key.Tab);
            // 'Z' - 'A' + 1 is 26, so A through Z map one to one.
            RegisterKeys(Key.A, System.Windows.Input.Key.A, 'Z' - 'A' + 1);
            // The 24 keys from F1 onward, that is F1 through F24.
            RegisterKeys(Key.F1, System.Windows.Input.Key.F1, 24);
        }

        private static void RegisterKey(Key key, System.Windows.Input.Key inputKey)
        {
            // Dictionary.Add throws on a repeated key, so each key of either enumeration may be
            // registered only once, or the type initializer fails.
            inputKeyToKey.Add(inputKey, key);
            keyToInputKey.Add(key, inputKey);
        }

        private static void RegisterKeys(Key key, System.Windows.Input.Key inputKey, int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Offsets both enum values by i. For example, i = 2 from A gives C on both sides,
                // which relies on each enumeration ordering these keys contiguously.
                RegisterKey((Key)((int)key + i), inputKey + i);
            }
        }

        public static Key ToKey(System.Windows.Input.Key key)
        {
            Key result = Key.None;
            if (inputKeyToKey.TryGetValue(key, out result))
            {
                return result;
            }
            return Key.None;
        }

        public static System.Windows.Input.Key ToVirtualKey(Key key)
        {
            System.Windows.Input.Key result = System.Windows.Input.Key.None;
            if (keyToInputKey.TryGetValue(key, out result))
            {
                return result;
            }
            return System.Windows.Input.Key.None;
        }
    }
}
