/*
 * Converts keys in both directions between the application's Key values and Avalonia's Key enum.
 * It uses two dictionaries that the static constructor fills once. A value with no registered pair
 * converts to the None member of the target type.
 */
using System.Collections.Generic;

using Avalonia.Input;

using AvaloniaKey = Avalonia.Input.Key;

namespace Belrelio.Drawing
{
    public static class KeyConvert
    {
        /// <summary>
        /// Static field initializers run before this body, so both dictionaries exist when InitKeys
        /// fills them, even though they are declared further down.
        /// </summary>
        static KeyConvert()
        {
            InitKeys();
        }

        private static void InitKeys()
        {
            RegisterKey(Key.None, AvaloniaKey.None);
            RegisterKey(Key.Return, AvaloniaKey.Return);
            RegisterKey(Key.Escape, AvaloniaKey.Escape);
            RegisterKey(Key.Left, AvaloniaKey.Left);
            RegisterKey(Key.Right, AvaloniaKey.Right);
            RegisterKey(Key.Up, AvaloniaKey.Up);
            RegisterKey(Key.Down, AvaloniaKey.Down);
            RegisterKey(Key.Space, AvaloniaKey.Space);
            RegisterKey(Key.Delete, AvaloniaKey.Delete);
            RegisterKey(Key.Tab, AvaloniaKey.Tab);

            // Relies on letters and function keys being consecutive in both enums. At i = 2 the
            // call pairs A+2 with A+2, that is C with C. The counts cover A to Z and F1 to F24.
            RegisterKeys(Key.A, AvaloniaKey.A, 26);
            RegisterKeys(Key.F1, AvaloniaKey.F1, 24);
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each value can be registered once per
        /// direction, which keeps the two maps exact inverses.
        /// </summary>
        private static void RegisterKey(Key key, AvaloniaKey inputKey)
        {
            InputKeyToKey.Add(inputKey, key);
            KeyToInputKey.Add(key, inputKey);
        }

        private static void RegisterKeys(Key key, AvaloniaKey inputKey, int count)
        {
            for (int i = 0; i < count; ++i)
            {
                RegisterKey((Key)((int)key + i), inputKey + i);
            }
        }

        private static readonly Dictionary<AvaloniaKey, Key> InputKeyToKey = new Dictionary<AvaloniaKey, Key>();
        private static readonly Dictionary<Key, AvaloniaKey> KeyToInputKey = new Dictionary<Key, AvaloniaKey>();

        /// <summary>
        /// Any Avalonia key not registered in InitKeys comes back as None instead of throwing.
        /// </summary>
        public static Key ToKey(AvaloniaKey key)
        {
            if(!InputKeyToKey.TryGetValue(key, out var result))
            {
                return Key.None;
            }
            return result;
        }

        public static AvaloniaKey ToVirtualKey(Key key)
        {
            if (!KeyToInputKey.TryGetValue(key, out var result))
            {
                return AvaloniaKey.None;
            }
            return result;
        }
    }
}
