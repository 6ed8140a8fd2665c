// Stand-in for Android's android.location.Location (Mono.Android's Android.Locations.Location): the callers name the
// namespace Android.Locations only, so this class holds no members.
namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
    }
}
