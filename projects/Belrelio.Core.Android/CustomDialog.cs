using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Belrelio.Core
{
    /// <summary>
    /// The buttons a CustomDialog offers and the one that the user picked. Close is the answer of
    /// a dialog dismissed without a button (back); None that of a dialog whose Timeout ran out.
    /// </summary>
    [Flags]
    public enum DialogButtons
    {
        None = 0,
        Ok = 1,
        OK = Ok,
        Yes = 2,
        No = 4,
        Cancel = 8,
        Buy = 16,
        Upgrade = 32,
        NotNow = 64,
        Close = 128,
        OkCancel = Ok | Cancel,
        CancelOk = OkCancel,
        YesNo = Yes | No,
        YesNoCancel = Yes | No | Cancel
    }

    /// <summary>
    /// A message box on the parent form's activity (the current form's without a parent): the
    /// title, the message or the CustomView (set, or inflated from CustomViewResourceId and set up
    /// by Init), and one button for each flag given, named after it. Show completes with the button
    /// pressed.
    /// </summary>
    public class CustomDialog : IDisposable
    {
        // Affirmative answers first: they take the positive button, the next the negative, then
        // the neutral one.
        static readonly DialogButtons[] order = { DialogButtons.Ok, DialogButtons.Yes, DialogButtons.Buy, DialogButtons.Upgrade, DialogButtons.No, DialogButtons.NotNow, DialogButtons.Cancel, DialogButtons.Close };
        static readonly int[] slots = { (int)DialogButtonType.Positive, (int)DialogButtonType.Negative, (int)DialogButtonType.Neutral };

        private Form parent;
        private string title;
        private string message;
        private DialogButtons buttons;
        private AlertDialog dialog;

        public CustomDialog(string title, string message, DialogButtons buttons)
            : this(null, title, message, buttons)
        {
        }

        public CustomDialog(Form parent, string title, string message, DialogButtons buttons)
        {
            this.parent = parent;
            this.title = title;
            this.message = message;
            this.buttons = buttons;
        }

        public int CustomViewResourceId { get; set; }

        public View CustomView { get; set; }

        public Action<View> Init { get; set; }

        /// <summary>
        /// Seconds after which an unanswered dialog closes itself with None; 0 waits for ever.
        /// </summary>
        public int Timeout { get; set; }

        public Task<DialogButtons> Show()
        {
            var activity = (parent ?? Form.CurrentForm).Activity;
            var result = new TaskCompletionSource<DialogButtons>();
            dialog = new AlertDialog.Builder(activity).SetTitle(title).SetMessage(message).Create();
            if (CustomViewResourceId != 0)
            {
                CustomView = activity.LayoutInflater.Inflate(CustomViewResourceId, null);
                if (Init != null)
                {
                    Init(CustomView);
                }
            }
            if (CustomView != null)
            {
                dialog.SetView(CustomView);
            }
            int slot = 0;
            foreach (DialogButtons b in order.Where(b => (buttons & b) != 0).Take(slots.Length))
            {
                dialog.SetButton(slots[slot++], b.ToString(), (s, e) => result.TrySetResult(b));
            }
            dialog.DismissEvent += (s, e) => result.TrySetResult(DialogButtons.Close);
            if (Timeout > 0)
            {
                new Handler(Looper.MainLooper).PostDelayed(() =>
                {
                    // The answer's continuation may already have disposed of the dialog.
                    if (result.TrySetResult(DialogButtons.None))
                    {
                        dialog?.Dismiss();
                    }
                }, Timeout * 1000);
            }
            dialog.Show();
            return result.Task;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return CustomView == null ? null : CustomView.FindViewById<T>(id);
        }

        public void Dispose()
        {
            if (dialog != null)
            {
                dialog.Dismiss();
                dialog.Dispose();
                dialog = null;
            }
        }
    }
}
