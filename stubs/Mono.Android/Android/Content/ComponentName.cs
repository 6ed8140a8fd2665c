// Stand-in for Android's android.content.ComponentName (Mono.Android's Android.Content.ComponentName): the .NET type
// that an explicit intent names.
using System;

namespace Android.Content
{
    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }
}
