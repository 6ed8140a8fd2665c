// Stand-in for the Android support library's ContextCompat (Xamarin.Android.Support.v4's
// Android.Support.V4.Content.ContextCompat): resource reads through a context.
using Android.Content;

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static int GetColor(Context context, int id)
        {
            return context.Resources.GetColor(id);
        }
    }
}
