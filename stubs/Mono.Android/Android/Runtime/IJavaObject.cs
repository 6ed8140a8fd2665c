// Stand-in for Mono.Android's Android.Runtime.IJavaObject: a wrapper of a Java object, which its user disposes.
// There is no Java side here, so no handle is kept.
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
    }
}
