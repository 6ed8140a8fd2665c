// Stand-in for Android's android.text.ClipboardManager (Mono.Android's Android.Text.ClipboardManager): the text-only
// clipboard that Android.Content.ClipboardManager extends.
using Android.Content;

namespace Android.Text
{
    public abstract class ClipboardManager : Java.Lang.Object
    {
        public abstract string Text { get; set; }

        public static ClipboardManager FromContext(Context context)
        {
            return (ClipboardManager)context.GetSystemService(Context.ClipboardService);
        }
    }
}
