using System;
using Android.Content;
using Android.Util;
using Belrelio.Core;

namespace Android.Widget
{
    /// <summary>
    /// A CustomView whose layout is bound to its own DataContext: the views that the layout
    /// inflates bind against the DataContext's Model, which is the view itself unless set.
    /// </summary>
    public abstract class BCustomView : CustomView
    {
        DataContext dataContext;

        public BCustomView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public BCustomView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public DataContext DataContext
        {
            get { return dataContext; }
        }

        protected virtual DataContext CreateDataContext()
        {
            return new DataContext(this);
        }

        /// <summary>
        /// Runs from CustomView's constructor, before this class's fields are set: the context is
        /// made here.
        /// </summary>
        protected override void InflateLayout()
        {
            dataContext = CreateDataContext();
            dataContext.BeginInflate(Context);
            base.InflateLayout();
            dataContext.EndInflate(Context);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && dataContext != null)
            {
                dataContext.Dispose();
                dataContext = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The view of a Control: its DataContext waits for the control, which sets itself as Model.
    /// </summary>
    public abstract class ControlCustomView : BCustomView
    {
        public ControlCustomView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public ControlCustomView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override DataContext CreateDataContext()
        {
            return new DataContext();
        }
    }
}
