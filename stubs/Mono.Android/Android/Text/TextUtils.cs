// Stand-in for Android's android.text.TextUtils (Mono.Android's Android.Text.TextUtils): called members only.
namespace Android.Text
{
    public static class TextUtils
    {
        public enum TruncateAt
        {
            Start = 0,
            Middle = 1,
            End = 2,
            Marquee = 3
        }
    }
}
