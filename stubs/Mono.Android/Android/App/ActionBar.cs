// Stand-in for Android's android.app.ActionBar (Mono.Android's Android.App.ActionBar): called members only. No action
// bar is drawn here, so hiding it changes nothing.
namespace Android.App
{
    public class ActionBar : Java.Lang.Object
    {
        public void Hide()
        {
        }
    }
}
