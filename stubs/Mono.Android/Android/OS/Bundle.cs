// Stand-in for Android's android.os.Bundle (Mono.Android's Android.OS.Bundle): keyed values, kept as given.
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle b)
        {
            foreach (var p in b.values)
                values[p.Key] = p.Value;
        }

        T Read<T>(string key, T defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public void PutString(string key, string value) { values[key] = value; }
        public string GetString(string key) { return Read<string>(key, null); }
        public string GetString(string key, string defaultValue) { return Read(key, defaultValue); }

        public bool GetBoolean(string key, bool defaultValue) { return Read(key, defaultValue); }

        public void PutByteArray(string key, byte[] value) { values[key] = value; }
        public byte[] GetByteArray(string key) { return Read<byte[]>(key, null); }

        public void PutParcelable(string key, IParcelable value) { values[key] = value; }
        public Java.Lang.Object GetParcelable(string key) { return Read<IParcelable>(key, null) as Java.Lang.Object; }

        public IList<IParcelable> GetParcelableArrayList(string key) { return Read<IList<IParcelable>>(key, null); }
    }
}
