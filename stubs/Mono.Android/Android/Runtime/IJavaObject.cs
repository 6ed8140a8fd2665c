// Stand-in for Mono.Android's Android.Runtime.IJavaObject: an object with a (here numeric) Java handle.
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}
