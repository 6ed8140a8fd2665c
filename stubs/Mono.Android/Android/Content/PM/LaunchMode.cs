// Stand-in for Mono.Android's Android.Content.PM.LaunchMode: how an activity is launched when an instance of it is
// already there. Device honours it.
namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }
}
