using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Belrelio.Core
{
    /// <summary>
    /// Holds the bindings of one screen or view against one model. A binding follows its source
    /// path from the Model through every object that notifies changes, so a change anywhere on the
    /// path reaches the target. Setting Model rebinds everything; while Active is false nothing is
    /// pushed, and turning it back on refreshes every target.
    /// </summary>
    public class DataContext : IDisposable
    {
        private object model;
        private bool active = true;
        private List<Binding> bindings = new List<Binding>();

        public DataContext()
        {
        }

        public DataContext(object model)
        {
            this.model = model;
        }

        public object Model
        {
            get { return model; }
            set
            {
                if (model != value)
                {
                    model = value;
                    foreach (Binding b in bindings.ToArray())
                    {
                        b.Rebind();
                    }
                }
            }
        }

        public bool Active
        {
            get { return active; }
            set
            {
                if (active != value)
                {
                    active = value;
                    if (active)
                    {
                        foreach (Binding b in bindings.ToArray())
                        {
                            b.Rebind();
                        }
                    }
                }
            }
        }

        public Binding AddBinding(object target, string targetPath, string sourcePath)
        {
            return AddBinding(target, targetPath, sourcePath, BindingType.Default, null, "", true);
        }

        /// <summary>
        /// targetPath names the target's property, or for an Action binding the target's event or
        /// change notification; sourcePath is read from the Model ("A.B.C", "Commands[Undo]"), and
        /// for an Action binding names the method to run. actionName is handed to the converter
        /// and to the action.
        /// </summary>
        public Binding AddBinding(object target, string targetPath, string sourcePath, BindingType bindingType, Func<IBindingConverter> converter, string actionName, bool active)
        {
            Binding b = new Binding(this, target, targetPath, sourcePath, bindingType, converter, actionName, active);
            bindings.Add(b);
            b.Rebind();
            return b;
        }

        /// <summary>
        /// The lambdas name the target's property (o => o.X) and the source path from the model
        /// (() => A.B, read as "A.B").
        /// </summary>
        public Binding AddBinding<T>(T target, Expression<Func<T, object>> targetProperty, Expression<Func<object>> source, BindingType bindingType, Func<IBindingConverter> converter, string actionName, bool active)
        {
            return AddBinding(target, GetPath(targetProperty.Body), GetPath(source.Body), bindingType, converter, actionName, active);
        }

        private static string GetPath(Expression e)
        {
            if (e is UnaryExpression u)
            {
                return GetPath(u.Operand);
            }
            MemberExpression m = e as MemberExpression;
            if (m == null)
            {
                return "";
            }
            string inner = GetPath(m.Expression);
            return inner == "" ? m.Member.Name : inner + "." + m.Member.Name;
        }

        public void Dispose()
        {
            foreach (Binding b in bindings)
            {
                b.Unbind();
            }
            bindings.Clear();
            model = null;
        }
    }
}
