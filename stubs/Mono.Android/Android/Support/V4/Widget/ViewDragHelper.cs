// Stand-in for the Android support library's Android.Support.V4.Widget namespace (Xamarin.Android.Support.v4): the
// callers name the namespace only; its drag-state constants stand for it.
namespace Android.Support.V4.Widget
{
    public class ViewDragHelper : Java.Lang.Object
    {
        public const int StateIdle = 0;
        public const int StateDragging = 1;
        public const int StateSettling = 2;
    }
}
