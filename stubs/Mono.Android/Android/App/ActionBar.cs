// Stand-in for Android's android.app.ActionBar (Mono.Android's Android.App.ActionBar): keeps whether it is shown.
// Nothing is drawn.
namespace Android.App
{
    public class ActionBar : Java.Lang.Object
    {
        public bool IsShowing { get; private set; } = true;

        public void Hide()
        {
            IsShowing = false;
        }
    }
}
