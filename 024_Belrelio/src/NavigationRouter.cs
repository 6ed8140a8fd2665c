/*
 * Maps link objects to view controls and converts links to and from URL strings. Register records
 * routes from ViewAttribute types, and CreateControl instantiates the control routed for a link's
 * type. GetUrl writes a link's LinkClassAttribute name plus a query of LinkPropertyAttribute
 * values, and GetLink reverses this, so a link only round-trips if its type was registered.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Browser;

namespace Belrelio
{
    public class NavigationRouter : ITypeRegister
    {
        public void Register(Assembly assembly)
        {
            // Every type in the assembly that carries ViewAttribute becomes a route. Duplicates
            // are not checked, and lookups take the first match.
            var routes = from type in assembly.GetTypes()
                          let atr = Attribute.GetCustomAttribute(type, typeof(ViewAttribute)) as ViewAttribute
                          where atr != null
                          select new NavigationRoute { ControlType = type, LinkType = atr.LinkType };

            foreach (var route in routes)
                _Routes.Add(route);
        }

        public void Register(Type type)
        {
            var atr = Attribute.GetCustomAttribute(type, typeof(ViewAttribute)) as ViewAttribute;
            if (atr != null)
            {
                _Routes.Add(new NavigationRoute {ControlType = type, LinkType = atr.LinkType});
            }
        }

        private List<NavigationRoute> _Routes = new List<NavigationRoute>();
        public List<NavigationRoute> Routes
        {
            get { return _Routes; }
        }

        public virtual FrameworkElement CreateControl(ModelLink link, IContainer container)
        {
            Type type = GetControlType(link);
            if (type == null)
                throw new Exception("Can't find corresponding view");

            return Activator.CreateInstance(type) as FrameworkElement;
        }

        public virtual Type GetControlType(ModelLink link)
        {
            // Compares exact runtime types, so a link subclass does not match a route registered
            // for its base type, and the earliest registered route wins.
            foreach( var route in Routes)
                if (route.LinkType == link.GetType())
                    return route.ControlType;

            return null;
        }

        public string GetUrl(ModelLink link)
        {
            if (link == null)
                return "";

            // A link type without LinkClassAttribute, like a null link, has no URL and gives an
            // empty string.
            var atrClass = Attribute.GetCustomAttribute(link.GetType(), typeof (LinkClassAttribute)) as LinkClassAttribute;

            if (atrClass == null)
                return "";

            string url = atrClass.Name;

            // Only IncludeInState properties whose value is non-null and differs from the
            // attribute's DefaultValue go into the query. They are sorted by property name, so the
            // same state always gives the same URL.
            var state = (from prop in link.GetType().GetProperties()
                        let atrProp = Attribute.GetCustomAttribute(prop, typeof (LinkPropertyAttribute)) as LinkPropertyAttribute
                        where atrProp != null && atrProp.IncludeInState
                        select new { prop, val = prop.GetValue(link, null), atrProp })
                        .Where(a => !Equals( a.val, a.atrProp.DefaultValue) && a.val != null )
                        .OrderBy(a => a.prop.Name)
                        .Select(a => new { Value = a.val, Name = a.atrProp.Name }).ToList();

            // Example: class name "search" with properties Page = 2 and Query = "cats", where the
            // attribute names are the same, gives "search?Page=2&Query=cats".
            if (state.Count > 0)
            {
                url += "?";
                for (int i = 0; i < state.Count; i++)
                {
                    url += state[i].Name + "=" + HttpUtility.UrlEncode(state[i].Value.ToString());
                    if (i < state.Count - 1)
                        url += "&";
                }
            }

            return url;
        }

        public ModelLink GetLink(string url)
        {
            try
            {
                Type linkType = null;
                var parameters = new Dictionary<string, string>();

                // Text before the first '?' is the link name. Pairs without exactly one '=' are
                // skipped, and a repeated key makes Add throw, which the catch turns into a null
                // result.
                var urlParts = url.Split('?');
                string linkName = urlParts[0];
                string query = urlParts.Length > 1 ? urlParts[1] : null;
                if (query != null)
                {
                    var expArr = query.Split('&');
                    foreach (var exp in expArr)
                    {
                        var pair = exp.Split('=');
                        if (pair.Length == 2)
                            parameters.Add(pair[0], pair[1]);
                    }

                }

                foreach (var route in Routes)
                {
                    // The name is matched only against LinkClassAttribute names of registered
                    // route link types, so an unregistered link type yields null.
                    var atrClass = Attribute.GetCustomAttribute(route.LinkType, typeof (LinkClassAttribute)) as LinkClassAttribute;
                    if (atrClass != null)
                        if (linkName == atrClass.Name)
                        {
                            linkType = route.LinkType;
                            break;
                        }
                }

                if (linkType != null)
                {
                    var link = Activator.CreateInstance(linkType) as ModelLink;
                    // Keys are attribute names, the same names GetUrl writes. Two properties
                    // sharing a name make ToDictionary throw.
                    var props = (from prop in link.GetType().GetProperties()
                                let atrProp = Attribute.GetCustomAttribute(prop, typeof(LinkPropertyAttribute)) as LinkPropertyAttribute
                                where atrProp != null
                                select new { prop, atrProp})
                                .Select(a => new { Prop = a.prop, Name = a.atrProp.Name})
                                .ToDictionary(k=>k.Name );

                    foreach (KeyValuePair<string, string> parameter in parameters)
                    {
                        // An unknown parameter name makes the indexer throw, so the whole URL
                        // resolves to null. Only string and Int32 properties are set, and others
                        // keep their defaults.
                        var prop = props[parameter.Key].Prop;
                        if (prop != null)
                        {
                            if (prop.PropertyType == typeof(string))
                                prop.SetValue(link, HttpUtility.UrlDecode( parameter.Value), null);
                            if (prop.PropertyType == typeof(Int32))
                                prop.SetValue(link, Int32.Parse(parameter.Value), null);
                        }
                    }

                    return link;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }
    }
}
