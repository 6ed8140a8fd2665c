// Stand-in for Android's android.app.ProgressDialog (Mono.Android's Android.App.ProgressDialog, ProgressDialogStyle):
// keeps whether it is indeterminate; the style is not kept, as nothing is drawn.
using Android.Content;

namespace Android.App
{
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }

        public bool Indeterminate { get; set; }

        public void SetProgressStyle(ProgressDialogStyle style)
        {
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
    }
}
