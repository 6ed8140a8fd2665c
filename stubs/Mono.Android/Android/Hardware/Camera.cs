// Stand-in for Android's android.hardware.Camera (Mono.Android's Android.Hardware.Camera): the stand-in device has
// no camera; pictures come through the camera intent, which Device lists among its outside intents. (The callers
// name the namespace Android.Hardware only.)
namespace Android.Hardware
{
    public class Camera : Java.Lang.Object
    {
        public static int NumberOfCameras { get { return 0; } }
    }
}
