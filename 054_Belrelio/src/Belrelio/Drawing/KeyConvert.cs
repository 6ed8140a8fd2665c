using System.Collections.Generic;

using Avalonia.Input;

using WinKeys = Avalonia.Input.Key;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Two-way map between the app's Key and Avalonia's key enum. Unmapped keys become None in both
    /// directions.
    /// </summary>
    public static class KeyConvert
    {
        static KeyConvert()
        {
            InitKeys();
        }

        private static void InitKeys()
        {
            RegisterKey(Key.None, WinKeys.None);
            RegisterKey(Key.Return, WinKeys.Return);
            RegisterKey(Key.Escape, WinKeys.Escape);
            RegisterKey(Key.Left, WinKeys.Left);
            RegisterKey(Key.Right, WinKeys.Right);
            RegisterKey(Key.Up, WinKeys.Up);
            RegisterKey(Key.Down, WinKeys.Down);
            RegisterKey(Key.Space, WinKeys.Space);
            RegisterKey(Key.Delete, WinKeys.Delete);
            RegisterKey(Key.Tab, WinKeys.Tab);

            // Letter and function-key ranges are registered by offset, so each enum must list its
            // values in a row: A..Z gives 26 keys and F1..F24 gives 24.
            RegisterKeys(Key.A, WinKeys.A, 26);
            RegisterKeys(Key.F1, WinKeys.F1, 24);
        }

        private static void RegisterKey(Key key, WinKeys inputKey)
        {
            // Dictionary.Add throws on a duplicate, so a mapping registered twice fails in the
            // static constructor and makes the type unusable.
            InputKeyToKey.Add(inputKey, key);
            KeyToInputKey.Add(key, inputKey);
        }

        private static void RegisterKeys(Key key, WinKeys inputKey, int count)
        {
            for (int i = 0; i < count; ++i)
            {
                RegisterKey((Key)((int)key + i), inputKey + i);
            }
        }

        private static readonly Dictionary<WinKeys, Key> InputKeyToKey = new Dictionary<WinKeys, Key>();
        private static readonly Dictionary<Key, WinKeys> KeyToInputKey = new Dictionary<Key, WinKeys>();

        public static Key ToKey(WinKeys key)
        {
            if(!InputKeyToKey.TryGetValue(key, out var result))
            {
                return Key.None;
            }
            return result;
        }

        public static WinKeys ToVirtualKey(Key key)
        {
            if (!KeyToInputKey.TryGetValue(key, out var result))
            {
                return WinKeys.None;
            }
            return result;
        }
    }
}
