// Stand-in for Android's android.text.method.PasswordTransformationMethod (Mono.Android's
// Android.Text.Method): two callers import the namespace and call nothing in it.
namespace Android.Text.Method
{
    public class PasswordTransformationMethod : Java.Lang.Object
    {
    }
}
