// Stand-in for Android's android.view.LayoutInflater (Mono.Android's Android.Views.LayoutInflater): builds views
// from the layout XML that the libraries and apps embed as "Resources/layout/<name>.axml".
// An element names the view's type: Android widgets by short name (LinearLayout, TextView), the project's views by
// full .NET name (Android.Widget.BButton). An activity context makes each view first (Activity.OnCreateView), else
// the view is made through its (Context, IAttributeSet) constructor; it gets its XML attributes by local name, and
// the parent makes its layout params from the layout_* attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        protected LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        /// <summary>
        /// Returns the layout's top view; with a root, the top view is added to the root and the root is returned.
        /// </summary>
        public View Inflate(int resource, ViewGroup root)
        {
            XElement top = ResourceTable.LoadLayout(resource);
            View view = CreateView(top, root);
            if (view is ViewGroup group)
                InflateChildren(top, group);
            if (root == null)
                return view;
            root.AddView(view, root.GenerateLayoutParams(new XmlAttributeSet(top)));
            return root;
        }

        void InflateChildren(XElement element, ViewGroup parent)
        {
            foreach (XElement child in element.Elements())
            {
                View view = CreateView(child, parent);
                ViewGroup.LayoutParams lp = parent.GenerateLayoutParams(new XmlAttributeSet(child));
                if (view is ViewGroup group)
                    InflateChildren(child, group);
                parent.AddView(view, lp);
            }
        }

        /// <summary>
        /// As Android's inflater asks its factory first, an activity context may make the view itself (its
        /// OnCreateView, which may bind it); else the view is made through its (Context, IAttributeSet) constructor.
        /// </summary>
        View CreateView(XElement element, View parent)
        {
            string name = element.Name.LocalName;
            var attrs = new XmlAttributeSet(element);
            View view;
            try
            {
                view = (Context as Android.App.Activity)?.OnCreateView(parent, name, Context, attrs);
                if (view == null)
                {
                    Type type = FindType(name);
                    if (type == null)
                        throw new InflateException("Binary XML file: Error inflating class " + name);
                    view = (View)Activator.CreateInstance(type, Context, attrs);
                }
            }
            catch (TargetInvocationException ex)
            {
                throw new InflateException("Binary XML file: Error inflating class " + name, ex.InnerException);
            }
            // A view whose constructor does not hand its attributes on still gets its id.
            string id = attrs.GetAttributeValue(null, "id");
            if (id != null && view.Id == View.NoId)
                view.Id = ResourceTable.ResolveId(id);
            return view;
        }

        /// <summary>A short name is looked up among the Android widgets; a dotted name among all loaded assemblies.</summary>
        static Type FindType(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out Type cached))
                    return cached;
                Type found = name.Contains('.')
                    ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null && typeof(View).IsAssignableFrom(t))
                    : typeof(View).Assembly.GetType("Android.Widget." + name);
                if (found != null)
                    types[name] = found;
                return found;
            }
        }
    }

    public class InflateException : Exception
    {
        public InflateException(string message) : base(message)
        {
        }

        public InflateException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>The attributes of one layout element, by local name.</summary>
    sealed class XmlAttributeSet : IAttributeSet
    {
        readonly List<XAttribute> attributes;

        public XmlAttributeSet(XElement element)
        {
            attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        public int AttributeCount { get { return attributes.Count; } }

        public string GetAttributeName(int index)
        {
            return attributes[index].Name.LocalName;
        }

        public string GetAttributeValue(int index)
        {
            return attributes[index].Value;
        }

        public string GetAttributeValue(string namespaceUri, string name)
        {
            return attributes.FirstOrDefault(a => a.Name.LocalName == name)?.Value;
        }

        public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue)
        {
            string value = GetAttributeValue(namespaceUri, attribute);
            return value == null ? defaultValue : bool.Parse(value);
        }
    }
}
