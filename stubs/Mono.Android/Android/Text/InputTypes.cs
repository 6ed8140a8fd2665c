// Stand-in for Mono.Android's Android.Text.InputTypes (android.text.InputType constants): the members callers name.
using System;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        ClassNumber = 2,
        NumberFlagDecimal = 8192
    }
}
