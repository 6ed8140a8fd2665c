// Stand-in for Mono.Android's Android.Content.ActivityFlags (Intent.FLAG_ACTIVITY_* flags): the one flag callers set.
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
    }
}
