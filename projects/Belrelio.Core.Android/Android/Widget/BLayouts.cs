/*
 * BFrameLayout and BLinearLayout add a PropertyChanged event to the platform layouts, raised
 * through an overridable RaisePropertyChanged, so a Binding can treat them as
 * INotifyPropertyChanged targets. BRelativeLayout and BImageView-like wrappers such as
 * BRelativeLayout only pass the constructor through, and BScrollView adds a settable ScrollEnabled
 * flag.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    /// <summary>
    /// The layouts that bindings can follow: each raises PropertyChanged for what its subclasses
    /// report.
    /// </summary>
    public class BFrameLayout : FrameLayout, INotifyPropertyChanged
    {
        public BFrameLayout(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        /// <summary>
        /// This constructor form lets the Xamarin.Android runtime create a managed wrapper around
        /// an existing Java instance.
        /// </summary>
        public BFrameLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the event to a local before the null test means a handler removed between
            // the test and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class BLinearLayout : LinearLayout, INotifyPropertyChanged
    {
        public BLinearLayout(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public BLinearLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class BRelativeLayout : RelativeLayout
    {
        public BRelativeLayout(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A scroll view whose scrolling a child can switch off while it takes a drag.
    /// </summary>
    public class BScrollView : ScrollView
    {
        public BScrollView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        /// <summary>
        /// Starts true, so scrolling is on until something sets it false.
        /// </summary>
        public bool ScrollEnabled { get; set; } = true;
    }
}
