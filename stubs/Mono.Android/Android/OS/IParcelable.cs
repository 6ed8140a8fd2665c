// Stand-in for Android's android.os.Parcelable (Mono.Android's Android.OS.IParcelable): an object that can travel in a
// Bundle or an Intent; here it travels as the same object.
namespace Android.OS
{
    public interface IParcelable : Android.Runtime.IJavaObject
    {
    }
}
