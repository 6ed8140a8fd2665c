/*
 * Extension methods that connect layout inflation to a DataContext. BeginInflate and EndInflate
 * tell the owning ActivityBase which data context is being inflated. UpdateBindings then reads
 * each view's XML attributes against the activity's current inflate context. AddBindings handles
 * three kinds of attribute: Bind entries add property bindings, Action entries add action
 * bindings, and Value entries set a view property from text. Views created with a context that is
 * not an ActivityBase get no bindings.
 */
using System;
using Android.Content;
using Android.Util;
using Java.Lang;
using System.Linq;
using System.Reflection;
using Java.Util;
using Android.App;

namespace Belrelio.Core
{
    public static class DataContextHelper
    {
        public static void BeginInflate(this DataContext dataContext, Context context)
        {
            ActivityBase act = context as ActivityBase;
            if (act != null)
            {
                act.BeginInflateDataContext(dataContext);
            }
        }

        public static void EndInflate(this DataContext dataContext,Context context)
        {
            ActivityBase act = context as ActivityBase;
            if (act != null)
            {
                act.EndInflateDataContext();
            }
        }

        public static void UpdateBindings(this DataContext inflateContext,object view, Context context, IAttributeSet attrs, int defStyle = 0)
        {
            ActivityBase act = context as ActivityBase;
            if (act != null)
            {
                // Binds against the activity's InflateContext, which BeginInflate set, not against
                // the data context this method was called on.
                AddBindings(act.InflateContext, view, context, attrs);
            }
        }

        public static void AddBindings(this DataContext dataContext, object view, Context context, IAttributeSet attrs)
        {
            for (int i = 0; i < attrs.AttributeCount; i++)
            {
                string name = attrs.GetAttributeName(i);
                string value = attrs.GetAttributeValue(i);
                // Only the listed attribute names are handled, and all other attributes are
                // ignored. For example, Action="Click,OnSave" adds a binding on the view with path
                // "Click", tag "OnSave" and type Action.
                switch (name)
                {
                    case "Bind":
                    case "Bind1":
                    case "Bind2":
                    case "Bind3":
                    case "Bind4":
                        AddBind(dataContext, view, value);
                        break;
                    case "Action":
                    case "Action1":
                    case "Action2":
                    case "Action3":
                        // The value needs at least two comma-separated parts; an optional third
                        // part becomes the ActionName.
                        string[] pars = value.Split(',');

                        Binding b = dataContext.AddBinding(view, pars[0], pars[1], BindingType.Action, null, "", true);
                        if (pars.Length > 2)
                            b.ActionName = pars[2];
                        break;
                    case "Value":
                    case "Value1":
                    case "Value2":
                        string[] p2 = value.Split(',');
                        // Value="path,text" sets one property; a path such as "a.b" reads property
                        // a of the view, then sets b on that object.
                        SetPropValue(view, p2[0], p2[1]);
                        break;
                }

            }
        }

        private static void SetPropValue(object view, string path, string val)
        {
            string[] pp = path.Split('.');
            PropertyInfo prp = null;
            object vv = view;
            // Walks every segment except the last, so that the last one names the property to set.
            for (int i = 0; i < pp.Length-1; i++)
            {
                prp = ReflectionHelper.GetProperty(vv, pp[i]);
                vv = prp.GetValue(vv);
            }
            prp = ReflectionHelper.GetProperty(vv, pp[pp.Length - 1]);

            if (prp.PropertyType == typeof(string))
            {
                prp.SetValue(vv, val);
            }
            else if (prp.PropertyType.IsPrimitive)
            {
                // Primitive types are converted with their one-argument Parse method, so "10" for
                // an int goes through Int32.Parse; the target passed to Invoke is ignored because
                // Parse is static.
                var t = (from mm in prp.PropertyType.GetMethods()
                         where mm.Name == "Parse" && mm.GetParameters().Count() == 1
                         select mm).First();
                prp.SetValue(vv, t.Invoke(vv, new object[] { val }));
            }
            else if (prp.PropertyType.IsEnum)
            {
                // Enum values are parsed by name, and any type that is not a string, primitive or
                // enum throws.
                prp.SetValue(vv, System.Enum.Parse(prp.PropertyType, val));
            }
            else
                throw new System.Exception("Unknow type");
        }

        private static void AddBind(this DataContext dataContext, object view, string attrValue)
        {
            // The Bind format is "path,tag,type,converterMethod,tagsToSkip", with trailing parts
            // optional. For example, "Text,Title" gives path Text, tag Title, type Default and no
            // converter.
            string[] pars = attrValue.Split(',');
            string path = "";
            if (pars.Length > 0)
                path = pars[0];
            string tag = "";
            if (pars.Length > 1)
                tag = pars[1];

            BindingType bt = BindingType.Default;
            
            if (pars.Length>2)
                bt = (BindingType)System.Enum.Parse(typeof(BindingType),pars[2]);

            // A binding is added only when the view has a property named by the path; otherwise
            // the attribute is skipped without error.
            if (ReflectionHelper.GetProperty(view,path)!=null)
            {
                Func<IBindingConverter> cnv = null;
                string tagsToSkip = "";
                if (pars.Length>3)
                {
                    // The converter is resolved lazily: each call invokes the model's
                    // parameterless method named in the fourth part, so the model only has to be
                    // set by the time the converter is used.
                    cnv = () => { return (IBindingConverter)dataContext.Model.GetType().GetMethod(pars[3]).Invoke(dataContext.Model,new object[0]); };
                }
                if (pars.Length > 4)
                {
                    tagsToSkip = pars[4];
                }
                var b = dataContext.AddBinding(view, path, tag, bt, cnv, tagsToSkip, true);
                b.Converter = cnv;
            }
        }
    }
}
