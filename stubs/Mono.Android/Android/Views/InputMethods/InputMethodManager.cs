// Stand-in for Android's android.view.inputmethod.InputMethodManager (Mono.Android's
// Android.Views.InputMethods.InputMethodManager): two callers import the namespace and call nothing in it.
namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
    }
}
