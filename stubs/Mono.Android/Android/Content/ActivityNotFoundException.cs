// Stand-in for Android's android.content.ActivityNotFoundException (Mono.Android's Android.Content.ActivityNotFoundException):
// thrown when an explicit intent names a type that cannot be started as an activity.
namespace Android.Content
{
    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }
}
