/*
 * A model object that owns one custom view built from a type. Its constructor registers it with
 * the owner form. Create instantiates GetControlType with the owner's activity and a null
 * attribute set, so the view type needs a constructor taking those two arguments. Setting View
 * makes this control the model of the view's data context, and Destroy or Dispose release the
 * view. Control<T> fixes the view type to T and exposes the view typed as T.
 */
using Android.App;
using Android.Widget;
using System;
using Belrelio;

namespace Belrelio.Core
{
    public abstract class Control:Observable
    {
        new BCustomView view;

        public abstract Type GetControlType();
        public Control(Form owner)
        {
            this.Owner = owner;
            Owner.RegisterControl(this);
           }
        public Form Owner { get; private set; }

        public void Create()
        {
            View = (BCustomView)Activator.CreateInstance(GetControlType(), Owner.Activity, null);
        }
        
        public void Destroy()
        {
            View = null;
        }
        public TView FindViewById<TView>(int resId)
            where TView:Android.Views.View
        {
            return this.View.FindViewById<TView>(resId);
        }
        public new BCustomView View {get{ return view;} set
            {
                if (view != value)
                {
                    // Assigning a different view disposes the old one; assigning the same instance
                    // does nothing.
                    if (view != null)
                        view.Dispose();
                    view = value;
                    if (view != null)
                        view.DataContext.Model = this;
                }
            }}
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                View = null;
                Owner = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
    public abstract class Control<T>:Control where T:ControlCustomView
    {
        public Control(Form owner)
            : base(owner)
        {
        }
        public override Type GetControlType()
        {
            return typeof(T);
        }
        public new T TView
        {
            get
            {
                return (T)base.View;
            }
        }
    }

   
}
