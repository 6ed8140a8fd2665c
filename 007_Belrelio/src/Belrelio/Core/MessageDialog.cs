using System;
using System.Threading.Tasks;
using Android.App;

namespace Belrelio.Core
{
    /// <summary>
    /// Shows messages through CustomDialog on the Parent form; set Parent before calling.
    /// </summary>
    public class MessageDialog : IMessageDialog
    {
        public MessageDialog(string title)
        {
            Title = title;
        }

        public string Title { get; set; }
        public Form Parent { get; set; }

        public Task ShowMessageAsync(string message)
        {
            return ShowMessageAsync(Title, message);
        }

        public async Task ShowMessageAsync(string title, string message)
        {
            using (CustomDialog d = new CustomDialog(Parent, title, message, DialogButtons.Ok))
            {
                await d.Show();
            }
        }

        /// <summary>
        /// True only when the user picks Yes; the dialog is disposed after the answer comes back.
        /// </summary>
        public async Task<bool> Confirm(string message)
        {
            using (CustomDialog d = new CustomDialog(Parent, Title, message, DialogButtons.YesNo))
            {
                return await d.Show() == DialogButtons.Yes;
            }
        }

        public Task<bool> ConfirmAsync(string message)
        {
            return Confirm(message);
        }

        /// <summary>
        /// The text in the dialog's edit box when the user picks Ok; null when the dialog is cancelled.
        /// </summary>
        public Task<string> PromtAsync(string header, string message, string value)
        {
            var activity = (Parent ?? Form.CurrentForm).Activity;
            var text = new Android.Widget.EditText(activity) { Text = value };
            var result = new TaskCompletionSource<string>();
            var dialog = new AlertDialog.Builder(activity).SetTitle(header).SetMessage(message).Create();
            dialog.SetView(text);
            dialog.SetButton((int)Android.Content.DialogButtonType.Positive, DialogButtons.Ok.ToString(), (s, e) => result.TrySetResult(text.Text));
            dialog.SetButton((int)Android.Content.DialogButtonType.Negative, DialogButtons.Cancel.ToString(), (s, e) => result.TrySetResult(null));
            dialog.DismissEvent += (s, e) => result.TrySetResult(null);
            dialog.Show();
            return result.Task;
        }
    }
}
