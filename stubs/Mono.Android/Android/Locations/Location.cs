// Stand-in for Android's android.location.Location (Mono.Android's Android.Locations.Location): a geographic position.
// (The callers name the namespace Android.Locations only.)
namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
