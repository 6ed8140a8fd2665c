// Stand-in for Mono.Android's Android.Runtime.JniHandleOwnership: how a wrapper takes a Java reference. Here there is
// no Java side, so the value is only passed along.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
    }
}
