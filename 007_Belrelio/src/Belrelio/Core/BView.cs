/*
 * A custom Android view that reports taps to bound listeners: PerformClick raises PropertyChanged
 * with the name "Click", then runs the normal click handling.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Belrelio.Core
{
    public class BView : View, INotifyPropertyChanged
    {
        public BView(Context context, IAttributeSet attrs = null) :
            base(context, attrs)
        { }
        /// <summary>
        /// The runtime uses this constructor when it wraps an existing Java object, so it only
        /// passes the handle and ownership on to the base.
        /// </summary>
        public BView(IntPtr jr, Android.Runtime.JniHandleOwnership tr) :
            base(jr, tr)
        {
        }

        public override bool PerformClick()
        {
            RaisePropertyChanged("Click");
            return base.PerformClick();
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler to a local first means a listener that unsubscribes between the
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
