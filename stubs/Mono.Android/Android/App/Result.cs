// Stand-in for Mono.Android's Android.App.Result: the result code an activity hands back.
namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }
}
