// Stand-in for Android's android.content.SharedPreferences (Mono.Android's Android.Content.ISharedPreferences,
// ISharedPreferencesEditor): named strings of one preferences file, kept as XML under the app's data folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content
{
    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    /// <summary>
    /// One preferences file. Every GetSharedPreferences call for the same file sees the same values;
    /// an editor's changes land when it commits, and are written to the file then.
    /// </summary>
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, Dictionary<string, string>> files = new Dictionary<string, Dictionary<string, string>>();
        readonly string path;
        readonly Dictionary<string, string> values;

        SharedPreferences(string path, Dictionary<string, string> values)
        {
            this.path = path;
            this.values = values;
        }

        internal static ISharedPreferences Open(string path)
        {
            lock (files)
            {
                Dictionary<string, string> values;
                if (!files.TryGetValue(path, out values))
                {
                    values = File.Exists(path)
                        ? XDocument.Load(path).Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value)
                        : new Dictionary<string, string>();
                    files[path] = values;
                }
                return new SharedPreferences(path, values);
            }
        }

        /// <summary>
        /// Drops the values held in memory, so the next open reads the files again.
        /// </summary>
        internal static void Forget()
        {
            lock (files)
                files.Clear();
        }

        public string GetString(string key, string defValue)
        {
            lock (values)
            {
                string v;
                return values.TryGetValue(key, out v) ? v : defValue;
            }
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, string> changes = new Dictionary<string, string>();

            public Editor(SharedPreferences owner)
            {
                this.owner = owner;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                changes[key] = value;
                return this;
            }

            public bool Commit()
            {
                lock (owner.values)
                {
                    // As on Android, putting null removes the key.
                    foreach (var c in changes)
                    {
                        if (c.Value == null)
                            owner.values.Remove(c.Key);
                        else
                            owner.values[c.Key] = c.Value;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(owner.path));
                    new XDocument(new XElement("map", owner.values.Select(p => new XElement("string", new XAttribute("name", p.Key), p.Value)))).Save(owner.path);
                }
                changes.Clear();
                return true;
            }
        }
    }
}
