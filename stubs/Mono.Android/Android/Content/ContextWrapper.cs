// Stand-in for Android's android.content.ContextWrapper (Mono.Android's Android.Content.ContextWrapper): the base of
// Application and Activity.
using System;
using Android.Runtime;

namespace Android.Content
{
    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
