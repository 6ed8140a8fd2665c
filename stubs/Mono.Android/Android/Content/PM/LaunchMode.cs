// Stand-in for Mono.Android's Android.Content.PM.LaunchMode: how an activity is launched when an instance of it is
// already there. Device honours SingleInstance.
namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple = 0,
        SingleInstance = 3,
    }
}
