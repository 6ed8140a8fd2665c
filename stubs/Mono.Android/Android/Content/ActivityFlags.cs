// Stand-in for Mono.Android's Android.Content.ActivityFlags (Intent.FLAG_ACTIVITY_* flags): Device honours NoHistory
// and SingleTop.
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
    }
}
