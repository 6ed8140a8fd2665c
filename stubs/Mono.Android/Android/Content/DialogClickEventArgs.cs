// Stand-in for Android's android.content.DialogInterface constants and click arguments (Mono.Android's
// Android.Content.DialogButtonType, DialogClickEventArgs): which button of a dialog was pressed.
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
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        /// <summary>
        /// The button pressed (a DialogButtonType value).
        /// </summary>
        public int Which { get; private set; }
    }
}
