// Stand-in for Android's android.text.TextUtils (Mono.Android's Android.Text.TextUtils): called members only.
namespace Android.Text
{
    public static class TextUtils
    {
        public enum TruncateAt
        {
            End = 2
        }
    }
}
