// Stand-in for Android's android.os.Build (Mono.Android's Android.OS.Build, BuildVersionCodes): the Android version
// that the stand-in reports (API level 21, Lollipop).
namespace Android.OS
{
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.Lollipop; } }
        }
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
    }
}
