// Stand-in for Mono.Android's Android.Text.TextChangedEventArgs (the event arguments of TextView.TextChanged,
// android.text.TextWatcher.onTextChanged): the callers' handlers read none of its values.
using System;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
    }
}
