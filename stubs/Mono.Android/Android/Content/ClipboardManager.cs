// Stand-in for Android's android.content.ClipboardManager (Mono.Android's Android.Content.ClipboardManager): one
// clipboard for the process; setting the primary clip raises PrimaryClipChanged.
using System;

namespace Android.Content
{
    public class ClipboardManager : Android.Text.ClipboardManager
    {
        internal static readonly ClipboardManager Instance = new ClipboardManager();
        ClipData primaryClip;

        public event EventHandler PrimaryClipChanged;

        public ClipData PrimaryClip
        {
            get { return primaryClip; }
            set
            {
                primaryClip = value;
                // Raised at once inside the setter here; Android calls listeners later, through
                // the clipboard service.
                if (PrimaryClipChanged != null)
                    PrimaryClipChanged(this, EventArgs.Empty);
            }
        }

        public bool HasPrimaryClip { get { return primaryClip != null; } }

        public override string Text
        {
            get { return primaryClip == null ? null : primaryClip.GetItemAt(0).Text; }
            set { PrimaryClip = ClipData.NewPlainText(null, value); }
        }
    }
}
