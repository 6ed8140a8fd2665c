// Stand-in for Android's android.hardware.Camera (Mono.Android's Android.Hardware.Camera): the callers name the
// namespace Android.Hardware only (pictures come through the camera intent, which Device lists among its outside
// intents), so this class holds no members.
namespace Android.Hardware
{
    public class Camera : Java.Lang.Object
    {
    }
}
