// Stand-in for the resource table that aapt builds into an Android app (resources.arsc), which Mono.Android reads
// through Resources and ResourceIdManager: here it is made at run time from the parts' Resource classes.
// Each loaded assembly's class named "Resource" with nested kind classes (Id, Layout, Drawable, ...) is read by
// reflection. An app's Resource class (the one with a static UpdateIdValues) is run first, as Xamarin does at
// start, so that it copies its numbers into the library classes. Then every (kind, name) gets one number across
// all libraries: a field keeps its value unless the name already has a number or the number is taken by another
// name; a field that nothing set (0) gets a fresh number, as aapt would give it. Attribute and Styleable fields
// are left as they are (TypedArray reads the styleable fields by name). Layouts and values come from the
// assemblies' embedded "Resources/layout/<name>.axml" and "Resources/values/*.xml".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace Android.Content.Res
{
    internal static class ResourceTable
    {
        static readonly object sync = new object();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        static readonly List<Type> resourceClasses = new List<Type>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<int, string> keys = new Dictionary<int, string>();
        static readonly Dictionary<string, List<FieldInfo>> fields = new Dictionary<string, List<FieldInfo>>();
        static Dictionary<string, string> values;
        static volatile bool dirty = true;
        static bool busy;
        static int next = 0x7f7f0000;

        static ResourceTable()
        {
            AppDomain.CurrentDomain.AssemblyLoad += (s, e) => dirty = true;
        }

        /// <summary>
        /// Reads the Resource classes of assemblies loaded since the last call. Called from each Resource class's
        /// static constructor (through ResourceIdManager.UpdateIdValues) and before each look-up; a call made
        /// while another is running returns at once.
        /// </summary>
        public static void Update()
        {
            if (!dirty || !Monitor.TryEnter(sync))
                return;
            try
            {
                if (busy)
                    return;
                busy = true;
                dirty = false;
                Scan();
            }
            finally
            {
                busy = false;
                Monitor.Exit(sync);
            }
        }

        static void Scan()
        {
            var found = new List<Type>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                Assembly assembly = queue.Dequeue();
                if (assembly.IsDynamic || !scanned.Add(assembly) || IsFramework(assembly.GetName().Name))
                    continue;
                foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                {
                    if (IsFramework(reference.Name))
                        continue;
                    try
                    {
                        queue.Enqueue(Assembly.Load(reference));
                    }
                    catch (IOException)
                    {
                    }
                }
                if (assembly == typeof(ResourceTable).Assembly)
                    continue;
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                found.AddRange(types.Where(t => t.Name == "Resource" && t.IsClass && !t.IsNested
                    && t.GetNestedTypes().Any(n => n.Name == "Id" || n.Name == "Layout" || n.Name == "Drawable")));
            }
            // Apps first: their UpdateIdValues copies the app's numbers into the libraries.
            foreach (Type app in found.Where(IsApp))
            {
                app.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
                Register(app, true);
            }
            foreach (Type library in found.Where(t => !IsApp(t)))
                Register(library, false);
            resourceClasses.InsertRange(0, found.Where(IsApp));
            resourceClasses.AddRange(found.Where(t => !IsApp(t)));
            values = null;
        }

        static bool IsFramework(string name)
        {
            return name.StartsWith("System", StringComparison.Ordinal) || name.StartsWith("Microsoft", StringComparison.Ordinal)
                || name == "netstandard" || name == "mscorlib" || name.StartsWith("SkiaSharp", StringComparison.Ordinal)
                || name.StartsWith("xunit", StringComparison.Ordinal) || name.StartsWith("testhost", StringComparison.Ordinal);
        }

        static bool IsApp(Type resource)
        {
            return resource.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static) != null;
        }

        static void Register(Type resource, bool authoritative)
        {
            foreach (Type kindClass in resource.GetNestedTypes())
            {
                string kind = kindClass.Name.ToLowerInvariant();
                if (kind == "attribute" || kind == "styleable")
                    continue;
                foreach (FieldInfo field in kindClass.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    string key = kind + "/" + field.Name;
                    int value = (int)field.GetValue(null);
                    bool writable = !field.IsLiteral && !field.IsInitOnly;
                    if (!fields.TryGetValue(key, out List<FieldInfo> list))
                        fields[key] = list = new List<FieldInfo>();
                    list.Add(field);
                    if (ids.TryGetValue(key, out int known))
                    {
                        if (value == known)
                            continue;
                        if (authoritative || !writable)
                            Assign(key, value);
                        else
                            field.SetValue(null, known);
                        continue;
                    }
                    if (value == 0 || (keys.ContainsKey(value) && keys[value] != key))
                    {
                        if (!writable)
                            continue;
                        value = NextFree();
                        field.SetValue(null, value);
                    }
                    Assign(key, value);
                }
            }
        }

        // Gives key this number, and sets it in every field of that name read so far.
        static void Assign(string key, int value)
        {
            if (ids.TryGetValue(key, out int old))
                keys.Remove(old);
            if (keys.TryGetValue(value, out string other) && other != key)
            {
                ids.Remove(other);
                Assign(other, NextFree());
            }
            ids[key] = value;
            keys[value] = key;
            foreach (FieldInfo field in fields[key])
                if (!field.IsLiteral && !field.IsInitOnly && (int)field.GetValue(null) != value)
                    field.SetValue(null, value);
        }

        static int NextFree()
        {
            while (keys.ContainsKey(next))
                next++;
            return next++;
        }

        /// <summary>"kind/name" of a number, or null.</summary>
        public static string GetKey(int id)
        {
            Update();
            lock (sync)
                return keys.TryGetValue(id, out string key) ? key : null;
        }

        /// <summary>
        /// The number of an id reference of a layout, "@+id/Name" or "@id/Name". An "@+id" that no Resource class
        /// declares gets a fresh number, as aapt would give it.
        /// </summary>
        public static int ResolveId(string reference)
        {
            string key = "id/" + reference.Substring(reference.IndexOf('/') + 1);
            Update();
            lock (sync)
            {
                if (ids.TryGetValue(key, out int id))
                    return id;
                if (!reference.StartsWith("@+", StringComparison.Ordinal))
                    throw new Resources.NotFoundException("Resource not found: " + reference);
                id = NextFree();
                fields[key] = new List<FieldInfo>();
                Assign(key, id);
                return id;
            }
        }

        /// <summary>The top element of the layout with this number.</summary>
        public static XElement LoadLayout(int id)
        {
            string key = GetKey(id);
            if (key == null || !key.StartsWith("layout/", StringComparison.Ordinal))
                throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " is not a layout");
            string name = key.Substring("layout/".Length);
            using (Stream stream = OpenResource("Resources/layout/" + name + ".axml"))
            {
                if (stream == null)
                    throw new Resources.NotFoundException("Layout not embedded: Resources/layout/" + name + ".axml");
                return XDocument.Load(stream).Root;
            }
        }

        /// <summary>An embedded resource by logical name, looked up in the apps first, then in the libraries.</summary>
        public static Stream OpenResource(string logicalName)
        {
            foreach (Assembly assembly in ResourceAssemblies())
            {
                Stream stream = assembly.GetManifestResourceStream(logicalName);
                if (stream != null)
                    return stream;
            }
            return null;
        }

        static IEnumerable<Assembly> ResourceAssemblies()
        {
            Update();
            List<Assembly> list;
            lock (sync)
                list = resourceClasses.Select(t => t.Assembly).Distinct().ToList();
            return list.Concat(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Except(list));
        }

        /// <summary>The text of a value resource ("string/Name", "color/Name", ...) from Resources/values/*.xml.</summary>
        public static string GetValue(int id)
        {
            string key = GetKey(id);
            if (key == null)
                throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            Dictionary<string, string> table = values;
            if (table == null)
            {
                table = new Dictionary<string, string>();
                // Apps come first, so their values win over the libraries'.
                foreach (Assembly assembly in ResourceAssemblies().Reverse())
                    foreach (string name in assembly.GetManifestResourceNames().Where(n => n.StartsWith("Resources/values/", StringComparison.Ordinal)))
                        using (Stream stream = assembly.GetManifestResourceStream(name))
                            foreach (XElement item in XDocument.Load(stream).Root.Elements())
                                table[item.Name.LocalName + "/" + (string)item.Attribute("name")] = item.Value;
                values = table;
            }
            if (!table.TryGetValue(key, out string value))
                throw new Resources.NotFoundException("Resource not found: " + key);
            return value;
        }

        /// <summary>
        /// The attribute name that entry index of a styleable array stands for, from the styleable fields of the
        /// Resource classes (e.g. BButtonAttributes_android_checked = 0 gives "checked").
        /// </summary>
        public static string StyleableAttributeName(int[] styleable, int index)
        {
            Update();
            List<Type> classes;
            lock (sync)
                classes = resourceClasses.ToList();
            foreach (Type styleableClass in classes.Select(c => c.GetNestedType("Styleable")).Where(t => t != null))
            {
                FieldInfo[] all = styleableClass.GetFields(BindingFlags.Public | BindingFlags.Static);
                FieldInfo array = all.FirstOrDefault(f => f.FieldType == typeof(int[]) && ReferenceEquals(f.GetValue(null), styleable))
                    ?? all.FirstOrDefault(f => f.FieldType == typeof(int[]) && ((int[])f.GetValue(null)).SequenceEqual(styleable));
                if (array == null)
                    continue;
                FieldInfo entry = all.FirstOrDefault(f => f.FieldType == typeof(int) && f.Name.StartsWith(array.Name + "_", StringComparison.Ordinal)
                    && (int)f.GetValue(null) == index);
                if (entry == null)
                    return null;
                string name = entry.Name.Substring(array.Name.Length + 1);
                return name.StartsWith("android_", StringComparison.Ordinal) ? name.Substring("android_".Length) : name;
            }
            return null;
        }
    }
}
