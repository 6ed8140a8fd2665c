// Stand-in for Android's android.app.ProgressDialog (Mono.Android's Android.App.ProgressDialog, ProgressDialogStyle):
// keeps its style and whether it is indeterminate.
using Android.Content;

namespace Android.App
{
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }

        public ProgressDialogStyle Style { get; private set; }

        public bool Indeterminate { get; set; }

        public void SetProgressStyle(ProgressDialogStyle style)
        {
            Style = style;
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
        Horizontal = 1,
    }
}
