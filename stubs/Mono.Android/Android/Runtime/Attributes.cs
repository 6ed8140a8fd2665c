// Stand-in for Mono.Android's Android.Runtime.GeneratedEnumAttribute: a marker that Xamarin's binding generator puts
// on enum parameters.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
