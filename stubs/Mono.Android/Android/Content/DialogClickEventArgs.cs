// Stand-in for Android's android.content.DialogInterface constants and click arguments (Mono.Android's
// Android.Content.DialogButtonType, DialogClickEventArgs): a dialog's buttons, and the arguments of a press (the
// callers' handlers read none of them).
using System;

namespace Android.Content
{
    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }

    public class DialogClickEventArgs : EventArgs
    {
    }
}
