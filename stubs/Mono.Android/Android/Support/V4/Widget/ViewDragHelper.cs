// Stand-in for the Android support library's Android.Support.V4.Widget namespace (Xamarin.Android.Support.v4's
// ViewDragHelper): the callers name the namespace only, so this class holds no members.
namespace Android.Support.V4.Widget
{
    public class ViewDragHelper : Java.Lang.Object
    {
    }
}
