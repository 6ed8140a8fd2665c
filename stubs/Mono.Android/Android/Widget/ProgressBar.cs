// Stand-in for Android's android.widget.ProgressBar (Mono.Android's Android.Widget.ProgressBar): a view that the
// layouts hold and the callers show or hide; no progress is kept or drawn.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class ProgressBar : Android.Views.View
    {
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
