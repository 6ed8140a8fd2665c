// Stand-in for Android's android.widget.ProgressBar (Mono.Android's Android.Widget.ProgressBar): called members
// only; the progress values are kept.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class ProgressBar : Android.Views.View
    {
        public ProgressBar(Context context) : this(context, null)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            if (attrs != null)
                Indeterminate = attrs.GetAttributeBooleanValue(null, "indeterminate", true);
        }

        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool Indeterminate { get; set; } = true;
        public int Max { get; set; } = 100;
        public int Progress { get; set; }
    }
}
