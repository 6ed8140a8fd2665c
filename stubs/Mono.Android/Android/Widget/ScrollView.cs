// Stand-in for Android's android.widget.ScrollView (Mono.Android's Android.Widget.ScrollView): called members
// only; the scroll offset is kept (View.ScrollTo).
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
